// The host's command loop: starts the game at its Init scene and reads input commands from
// standard input (see the README), printing the game's log and, on "screen", what is shown.
using System;
using System.Globalization;
using UnityEngine;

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
			}
			Application.Quit();
		}

		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

		// One command; returns what it prints.
		public static string Run(string line)
		{
			string[] a = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			switch (a[0])
			{
				case "screen": return Host.Screen();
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
					Input.SetAxis(a[1], F(a[2]));
					if (a.Length > 3) { Host.Seconds(F(a[3])); Input.SetAxis(a[1], 0); }
					return "";
				}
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
