// Stand-in of Unity's Input (not a device): the host sets axes, buttons, keys, mouse, touches,
// acceleration and gyro; the scripts read them. A "Down" lasts the one frame after the press.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadEnter = 271, UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Menu = 319, Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10
	}

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public class Gyroscope
	{
		public bool enabled { get; set; }
		public Quaternion attitude { get; set; } = Quaternion.identity;
	}

	public static class Input
	{
		// Axes and buttons of a default Input Manager; GetAxis on any other name throws as Unity does.
		public static readonly HashSet<string> definedAxes = new HashSet<string> { "Horizontal", "Vertical", "Fire1", "Fire2", "Fire3", "Jump", "Mouse X", "Mouse Y", "Mouse ScrollWheel", "Submit", "Cancel" };
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static readonly HashSet<string> buttonsPressed = new HashSet<string>(), buttonsDown = new HashSet<string>();
		static readonly bool[] mouse = new bool[3], mousePressed = new bool[3], mouseDown = new bool[3];
		static Touch[] touchList = new Touch[0];
		static readonly Gyroscope gyroscope = new Gyroscope();

		public static Vector3 mousePosition { get; set; }
		public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);
		/// <summary>
		/// Fixed at LandscapeLeft unless the host assigns it, whereas Unity reports the device's
		/// actual orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation = DeviceOrientation.LandscapeLeft;
		public static Gyroscope gyro { get { return gyroscope; } }
		public static string[] joystickNames = new string[0];
		public static string[] GetJoystickNames() { return joystickNames; }

		public static int touchCount { get { return touchList.Length; } }
		public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		static float KeyAxis(string name)
		{
			float v = 0;
			if (name == "Horizontal") v = (keys.Contains(KeyCode.RightArrow) || keys.Contains(KeyCode.D) ? 1 : 0) - (keys.Contains(KeyCode.LeftArrow) || keys.Contains(KeyCode.A) ? 1 : 0);
			if (name == "Vertical") v = (keys.Contains(KeyCode.UpArrow) || keys.Contains(KeyCode.W) ? 1 : 0) - (keys.Contains(KeyCode.DownArrow) || keys.Contains(KeyCode.S) ? 1 : 0);
			return v;
		}
		/// <summary>
		/// Fire2 and Fire3 have no keys here, so GetButton and GetButtonDown see them only through
		/// SetAxis, while Unity's default input settings bind them to mouse buttons 1 and 2.
		/// </summary>
		static KeyCode[] ButtonKeys(string name)
		{
			switch (name)
			{
				case "Cancel": return new[] { KeyCode.Escape, KeyCode.JoystickButton1 };
				case "Submit": return new[] { KeyCode.Return, KeyCode.JoystickButton0 };
				case "Fire1": return new[] { KeyCode.Mouse0, KeyCode.JoystickButton0 };
				case "Jump": return new[] { KeyCode.Space, KeyCode.JoystickButton3 };
				default: return new KeyCode[0];
			}
		}
		static void Check(string name) { if (!definedAxes.Contains(name)) throw new ArgumentException("Input Axis " + name + " is not setup.\n To change the input settings use: Edit -> Settings -> Input"); }

		/// <summary>
		/// Returns the raw value with no smoothing, so a key press gives 1 on the first frame,
		/// whereas Unity's GetAxis eases keyboard input toward its target over several frames.
		/// </summary>
		public static float GetAxis(string axisName) { return GetAxisRaw(axisName); }
		public static float GetAxisRaw(string axisName)
		{
			Check(axisName);
			float v; axes.TryGetValue(axisName, out v);
			return Mathf.Clamp(v + KeyAxis(axisName), -1, 1);
		}
		public static bool GetButton(string buttonName) { Check(buttonName); return (axes.TryGetValue(buttonName, out float v) && v != 0) || ButtonKeys(buttonName).Any(keys.Contains); }
		public static bool GetButtonDown(string buttonName) { Check(buttonName); return buttonsDown.Contains(buttonName) || ButtonKeys(buttonName).Any(keysDown.Contains); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool anyKeyDown { get { return keysDown.Count > 0 || buttonsDown.Count > 0 || mouseDown.Any(b => b); } }

		// ---- the host's side ----
		public static void SetAxis(string name, float value) { if (value != 0 && (!axes.TryGetValue(name, out float old) || old == 0)) buttonsPressed.Add(name); axes[name] = value; }
		public static void SetKey(KeyCode key, bool down) { if (down && keys.Add(key)) keysPressed.Add(key); if (!down) keys.Remove(key); if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) SetMouseButton(key - KeyCode.Mouse0, down); }
		public static void SetMouseButton(int button, bool down) { if (down && !mouse[button]) mousePressed[button] = true; mouse[button] = down; }
		public static void SetTouches(params Touch[] list) { touchList = list ?? new Touch[0]; }
		public static void ResetAll()
		{
			axes.Clear(); keys.Clear(); keysPressed.Clear(); keysDown.Clear(); buttonsPressed.Clear(); buttonsDown.Clear();
			for (int i = 0; i < 3; i++) mouse[i] = mousePressed[i] = mouseDown[i] = false;
			touchList = new Touch[0]; joystickNames = new string[0]; mousePosition = Vector3.zero; acceleration = new Vector3(0, 0, -1);
			gyroscope.enabled = false; gyroscope.attitude = Quaternion.identity;
		}

		internal static void BeginFrame()
		{
			keysDown.Clear(); keysDown.UnionWith(keysPressed); keysPressed.Clear();
			buttonsDown.Clear(); buttonsDown.UnionWith(buttonsPressed); buttonsPressed.Clear();
			for (int i = 0; i < 3; i++) { mouseDown[i] = mousePressed[i]; mousePressed[i] = false; }
		}
		internal static void EndFrame() { keysDown.Clear(); buttonsDown.Clear(); for (int i = 0; i < 3; i++) mouseDown[i] = false; }
	}
}
