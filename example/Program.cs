// The host's command loop: starts the game at its Init scene and reads input commands from
// standard input (see the README), printing the game's log and, on "screen", what is shown.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			Host.Reset(null);
			GameScenes.Register();
			Host.StartGame();
			Host.Seconds(1);
			string line;
			while ((line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				if (line == "quit") break;
				try { Console.Write(Run(line)); }
				catch (Exception ex) { Console.WriteLine("? " + ex.Message); }
				// The game quit itself (the quit dialog's YES): the program ends as on a device.
				if (Application.isQuitting) return;
			}
			Application.Quit();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		static bool IsNumber(string s) { return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _); }

		// What the canvases don't show: the flown aircraft and where it is, and the main camera's field of view.
		static string Flight()
		{
			Litatko litatko = Engine.soucasneLitatko;
			Camera kamera = Camera.main;
			return (litatko == null ? "aircraft: none" : "aircraft: " + litatko.name + " at " + litatko.transform.position)
				+ (kamera == null ? "" : ", camera field of view " + kamera.fieldOfView) + "\n";
		}

		// One command; returns what it prints.
		public static string Run(string line)
		{
			string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (a[0])
			{
				case "screen": return Host.Screen() + Flight();
				case "wait": Host.Seconds(F(a[1])); return "";
				case "focus": Host.Focus(a[1] == "on"); Host.Frame(); return "";
				case "click":
					string name = line.Substring(6).Trim();
					if (!Host.Click(name)) return "? no active control '" + name + "'\n";
					Host.Frame();
					return "";
				case "gaze": Host.Pointer(line.Substring(5).Trim(), true); return "";
				case "ungaze": Host.Pointer(line.Substring(7).Trim(), false); return "";
				case "key":
				{
					KeyCode k = (KeyCode)Enum.Parse(typeof(KeyCode), a[1], true);
					float hold = a.Length > 2 ? F(a[2]) : 0;
					Input.SetKey(k, true);
					Host.Frame();
					if (hold > 0) Host.Seconds(hold);
					Input.SetKey(k, false);
					Host.Frame();
					return "";
				}
				case "axis":
				{
					// The name may hold spaces: the value and the optional seconds are the numbers at the end.
					int n = a.Length > 3 && IsNumber(a[a.Length - 2]) ? a.Length - 2 : a.Length - 1;
					string axis = string.Join(" ", a, 1, n - 1);
					Input.SetAxis(axis, F(a[n]));
					if (n < a.Length - 1) { Host.Seconds(F(a[n + 1])); Input.SetAxis(axis, 0); }
					return "";
				}
				case "slider":
				{
					string sliderName = string.Join(" ", a, 1, a.Length - 2);
					GameObject g = Host.FindActive(sliderName);
					if (g == null || g.GetComponent<Slider>() == null) return "? no active slider '" + sliderName + "'\n";
					g.GetComponent<Slider>().value = F(a[a.Length - 1]);
					Host.Frame();
					return "";
				}
				case "acceleration": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); return "";
				case "gyro": Input.gyro.attitude = Quaternion.Euler(F(a[1]), F(a[2]), F(a[3])); return "";
				case "touch":
				{
					Vector2 p = new Vector2(F(a[1]), F(a[2]));
					float hold = a.Length > 3 ? F(a[3]) : 0;
					Input.SetTouches(new Touch { position = p, phase = TouchPhase.Began });
					Host.Frame();
					if (hold > 0) { Input.SetTouches(new Touch { position = p, phase = TouchPhase.Stationary }); Host.Seconds(hold); }
					Input.SetTouches(new Touch { position = p, phase = TouchPhase.Ended });
					Host.Frame();
					Input.SetTouches();
					return "";
				}
				case "drag":
					Host.Drag(new Vector2(F(a[1]), F(a[2])), new Vector2(F(a[3]), F(a[4])), 10, a.Length > 5 ? string.Join(" ", a, 5, a.Length - 5) : null);
					return "";
				case "page": return GameScenes.Page(a);
				case "joystick": Input.joystickNames = line.Length > 8 ? new[] { line.Substring(9).Trim() } : new string[0]; return "";
				case "orientation": Screen.orientation = (ScreenOrientation)Enum.Parse(typeof(ScreenOrientation), a[1], true); return "";
				case "recording": Everyplay.Supported = a[1] == "on"; return "";
				default: return "? unknown command: " + a[0] + "\n";
			}
		}
	}
}
