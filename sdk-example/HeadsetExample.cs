// The headset SDK library's short example (the host's part for 001_MelmeRa): one scene with the
// headset catalogue and a headset rig (cameras L and R). The catalogue downloads from the server
// stand-in (WWW.redirectTo); then commands on standard input, one a line (see the README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using MelmeRa;
using UnityEngine;

namespace SdkExample
{
	public static class HeadsetExample
	{
		public static void Register() { Host.RegisterScene("Headsets", Build); }

		/// <summary>
		/// Builds the scene registered as "Headsets": the catalogue object, then a rig whose
		/// children are named L and R. The screen command later finds those two cameras with
		/// GameObject.Find by these names and prints their local positions.
		/// </summary>
		public static void Build()
		{
			new GameObject("HeadsetCompatibilityCore").AddComponent<HeadsetCompatibilityCore>();
			GameObject rig = new GameObject("Headset");
			rig.AddComponent<MelmeRaBase>().viewMode = MelmeRaBase.ViewMode.HEADSET;
			foreach (string eye in new[] { "L", "R" })
			{
				GameObject cam = new GameObject(eye);
				cam.transform.SetParent(rig.transform, false);
				cam.AddComponent<Camera>();
			}
		}

		public static void Main(string[] args)
		{
			Host.Reset(null);
			Register();
			Host.StartGame();
			// Without this wait the first "headsets" listing may report the catalogue as not
			// loaded yet.
			Host.Seconds(3);
			MelmeRaUtility.SetInt("exampleRuns", MelmeRaUtility.GetInt("exampleRuns") + 1);
			Console.Write("run " + MelmeRaUtility.GetInt("exampleRuns") + ", catalogue version '" + MelmeRaUtility.GetString("MergeHeadsetVersion") + "'\n" + Run("headsets"));
			string line;
			// Reading stops at end of input or at a line that is "quit" after trimming. Blank
			// lines are skipped, so Run always gets a word in a[0]. A command that throws, such as
			// one with too few arguments, prints "? " and its message, and the loop goes on.
			while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
				if (line.Trim().Length > 0)
					try { Console.Write(Run(line.Trim())); }
					catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
		}

		/// <summary>
		/// The invariant culture makes the decimal point always a period, whatever the machine's
		/// locale.
		/// </summary>
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		/// <summary>
		/// Rounds to at most three decimals and drops trailing zeros: (1.23456, 2, 0.5) prints as
		/// (1.235, 2, 0.5).
		/// </summary>
		static string V(Vector3 v) { return string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", v.x, v.y, v.z); }

		public static string Run(string line)
		{
			string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			HeadsetCompatibilityCore core = HeadsetCompatibilityCore.instance;
			StringBuilder sb = new StringBuilder();
			switch (a[0])
			{
				case "headsets":
					foreach (HeadsetsButtonData h in core.GetHeadsets())
						sb.AppendLine(h.name + (h.isSupported ? " supported" : " not supported") + ", thumb " + h.thumb.Length + " bytes");
					if (!core.dataIsReady) sb.AppendLine("catalogue not loaded yet");
					break;
				case "conf":
					// Substring(5) skips "conf " and keeps the rest as the name. A bare "conf" has
					// only four characters, so Substring throws.
					HeadsetsConfigurationData c = core.GetConf(line.Substring(5).Trim());
					sb.AppendLine(c == null ? "no conf" : "size " + V(c.size) + " positions " + V(c.positions) + " distortion " + V(c.distortionCoefficients));
					break;
				case "screen":
					// The screen changes only when width, height and dpi are all given; otherwise
					// the current screen is reported. Width and height are truncated, so 1920.7
					// becomes 1920.
					if (a.Length > 3) { Screen.width = (int)F(a[1]); Screen.height = (int)F(a[2]); Screen.dpi = F(a[3]); }
					Vector3 cm = MelmeRaUtility.GetActualLadscapeScreenSize();
					MelmeRaUtility.SetFloat("lastDiagonal", cm.z);
					// The lens positions printed below are read after this adjustment.
					UnityEngine.Object.FindObjectOfType<MelmeRaBase>().AdjustLense();
					sb.AppendLine(Screen.width + "x" + Screen.height + " at " + Screen.dpi + " dpi: " + V(cm) + " cm (width, height, diagonal)");
					sb.AppendLine("lenses: L " + V(GameObject.Find("L").transform.localPosition) + ", R " + V(GameObject.Find("R").transform.localPosition));
					break;
				case "touch":
					// Without a fourth argument the phase is Began. A phase name is matched
					// ignoring case, so "ended" gives TouchPhase.Ended, and an unknown name
					// throws.
					Touch t = new Touch { position = new Vector2(F(a[1]), F(a[2])), phase = a.Length > 3 ? (TouchPhase)Enum.Parse(typeof(TouchPhase), a[3], true) : TouchPhase.Began };
					sb.AppendLine(MelmeRaUtility.WhichButtonClicked(t.position) + (MelmeRaUtility.IsValidTouch(t) ? ", valid" : ", not valid"));
					break;
				case "licence":
					// Substring(8) skips "licence ". A typed backslash followed by n becomes a
					// real newline, so a multi-line licence fits on one input line.
					LicenseData l = new LicenseData(line.Substring(8).Trim().Replace("\\n", "\n"));
					sb.AppendLine("validated " + l.Validated + ", valid " + l.Valid + ", " + l.ErrorCodeFor);
					break;
				case "wait": Host.Seconds(F(a[1])); break;
				default: sb.AppendLine("? unknown command: " + a[0]); break;
			}
			return sb.ToString();
		}
	}
}
