// The host's side of the engine stand-in (not Unity's API): registers scenes and prefabs, starts
// the first scene, runs frames, taps controls by name and prints the screen.
using System;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		public static float FrameTime = 1f / 60f;

		// Clears every object, scene, input and timer; PlayerPrefs are read again from dataPath.
		public static void Reset(string dataPath)
		{
			Runtime.Reset();
			SceneManager.ResetAll();
			Input.ResetAll();
			Physics.Reset();
			EventSystem.ResetAll();
			Application.ResetAll();
			Resources.assets.Clear();
			if (dataPath != null) Application.persistentDataPath = dataPath;
			PlayerPrefs.Reload();
		}

		public static void RegisterScene(string name, Action build) { SceneManager.Register(name, build); }

		// An asset outside the scene: no messages, not found by Find, until it is instantiated.
		public static GameObject Prefab(string name, Action<GameObject> build)
		{
			Runtime.assetMode++;
			try { GameObject go = new GameObject(name); build?.Invoke(go); return go; }
			finally { Runtime.assetMode--; }
		}

		// The application gains or loses focus (the player switches apps): OnApplicationFocus.
		public static void Focus(bool hasFocus) { Runtime.BroadcastAll("OnApplicationFocus", hasFocus); }

		public static void StartGame() { SceneManager.LoadNow(0, LoadSceneMode.Single, true); }
		public static void Frame() { Runtime.Frame(FrameTime); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }
		public static void Seconds(float s) { for (int i = 0, n = (int)Math.Ceiling(s / FrameTime - 1e-4); i < n; i++) Frame(); }
		public static void RunUntil(Func<bool> done, float maxSeconds)
		{
			for (float t = 0; t < maxSeconds && !done(); t += FrameTime) Frame();
		}

		public static GameObject FindActive(string name)
		{
			return Runtime.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		// What a tap on the named control does: the pointer events of its event trigger and
		// handlers, then the click (Button.onClick, Toggle flip).
		public static bool Click(string name)
		{
			GameObject go = FindActive(name);
			if (go == null) return false;
			PointerEventData data = new PointerEventData();
			Raise(go, EventTriggerType.PointerDown, data);
			foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
			Raise(go, EventTriggerType.PointerUp, data);
			foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
			Raise(go, EventTriggerType.PointerClick, data);
			foreach (IPointerClickHandler h in go.GetComponents<IPointerClickHandler>()) h.OnPointerClick(data);
			return true;
		}

		// Looking at (or pointing at) a control: what a scene's pointer-enter and -exit triggers do; a
		// graphic that is no raycast target is never hit.
		public static bool Pointer(string name, bool enter)
		{
			GameObject go = FindActive(name);
			if (go == null || go.GetComponent<Graphic>() is Graphic g && !g.raycastTarget) return false;
			PointerEventData data = new PointerEventData();
			Raise(go, enter ? EventTriggerType.PointerEnter : EventTriggerType.PointerExit, data);
			if (enter) foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(data);
			else foreach (IPointerExitHandler h in go.GetComponents<IPointerExitHandler>()) h.OnPointerExit(data);
			return true;
		}

		// A drag on the touch screen from one point to another over some frames, then the finger
		// lifts. The event triggers of the control at the start (if named) get the drag events.
		public static void Drag(Vector2 from, Vector2 to, int frames, string control = null)
		{
			GameObject go = control == null ? null : FindActive(control);
			PointerEventData data = new PointerEventData();
			Touch t = new Touch { position = from, phase = TouchPhase.Began };
			Input.SetTouches(t);
			Input.mousePosition = from;
			if (go != null) { Raise(go, EventTriggerType.PointerDown, data); Raise(go, EventTriggerType.BeginDrag, data); }
			Frame();
			for (int i = 1; i <= frames; i++)
			{
				Vector2 p = Vector2.Lerp(from, to, (float)i / frames);
				t.position = p; t.phase = TouchPhase.Moved;
				Input.SetTouches(t);
				Input.mousePosition = p;
				if (go != null) Raise(go, EventTriggerType.Drag, data);
				Frame();
			}
			t.phase = TouchPhase.Ended;
			Input.SetTouches(t);
			if (go != null) { Raise(go, EventTriggerType.EndDrag, data); Raise(go, EventTriggerType.PointerUp, data); }
			Frame();
			Input.SetTouches();
		}

		static void Raise(GameObject go, EventTriggerType type, BaseEventData data)
		{
			foreach (EventTrigger et in go.GetComponents<EventTrigger>()) if (et.enabled) et.Raise(type, data);
		}

		// The screen as text: every active canvas, its active panels and the texts and controls shown.
		public static string Screen()
		{
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("== scene " + SceneManager.GetActiveScene().name);
			foreach (GameObject g in Runtime.Live().Where(g => g.activeInHierarchy && g.GetComponent<Canvas>() != null && (g.transform.parent == null || g.transform.parent.GetComponentInParent<Canvas>() == null)))
				Print(g.transform, 0, sb);
			return sb.ToString();
		}

		static void Print(Transform t, int depth, StringBuilder sb)
		{
			GameObject g = t.gameObject;
			if (!g.activeInHierarchy || t.localScale.x == 0 || t.localScale.y == 0) return;
			string what = null;
			Text text = g.GetComponent<Text>();
			if (g.GetComponent<Button>() is Button b) what = "[button" + (b.interactable ? "" : ", disabled") + "]";
			else if (g.GetComponent<Toggle>() is Toggle tg) what = "[toggle " + (tg.isOn ? "on" : "off") + "]";
			else if (g.GetComponent<Slider>() is Slider s) what = "[slider " + s.value + "]";
			if (text != null && text.enabled) what = (what == null ? "" : what + " ") + "\"" + text.text.Replace("\n", " / ") + "\"";
			bool control = g.GetComponent<Selectable>() != null;
			if (control) foreach (Text label in g.GetComponentsInChildren<Text>()) if (label != text) what += " \"" + label.text.Replace("\n", " / ") + "\"";
			if (control) foreach (RawImage img in g.GetComponentsInChildren<RawImage>()) if (img.texture != null) what += " [image " + img.texture.width + "x" + img.texture.height + "]";
			// A container is shown only when something inside it is.
			StringBuilder inner = new StringBuilder();
			if (!control) foreach (Transform c in t.children.ToArray()) Print(c, depth + 1, inner);
			if (what != null || inner.Length > 0)
			{
				sb.Append(new string(' ', depth * 2)).Append(g.name);
				if (what != null) sb.Append(' ').Append(what);
				sb.AppendLine();
			}
			sb.Append(inner);
		}
	}
}
