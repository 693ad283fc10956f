// Stand-in of Unity's scene management and events (not the engine): scenes are registered by the
// host with a name and a builder, in build order; a load completes at the end of the frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static readonly List<KeyValuePair<int, LoadSceneMode>> pending = new List<KeyValuePair<int, LoadSceneMode>>();
		static string active;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		internal static void Register(string name, Action build) { scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		internal static void ResetAll() { scenes.Clear(); pending.Clear(); active = null; sceneLoaded = null; }

		public static int sceneCountInBuildSettings { get { return scenes.Count; } }
		/// <summary>
		/// Until a Single load sets the active name, this gives a scene with no name and build
		/// index -1, while in Unity some scene is always active.
		/// </summary>
		public static Scene GetActiveScene() { return GetSceneByName(active); }
		public static Scene GetSceneByName(string name)
		{
			int i = scenes.FindIndex(s => s.Key == name);
			return i < 0 ? new Scene { buildIndex = -1 } : new Scene { name = name, buildIndex = i };
		}

		static int IndexOf(string sceneName)
		{
			int i = scenes.FindIndex(s => s.Key == sceneName || s.Key.EndsWith("/" + sceneName));
			if (i < 0) Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
			return i;
		}
		public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName), LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(IndexOf(sceneName), mode); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
		{
			if (sceneBuildIndex < 0 || sceneBuildIndex >= scenes.Count) { Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded."); return; }
			pending.Add(new KeyValuePair<int, LoadSceneMode>(sceneBuildIndex, mode));
		}

		internal static void ProcessPending()
		{
			while (pending.Count > 0)
			{
				var p = pending[0];
				pending.RemoveAt(0);
				LoadNow(p.Key, p.Value);
			}
		}

		internal static void LoadNow(int index, LoadSceneMode mode, bool first = false)
		{
			string name = scenes[index].Key;
			if (mode == LoadSceneMode.Single)
			{
				foreach (GameObject g in Runtime.Live().Where(g => g.transform.parent == null && !g.dontDestroyOnLoad).ToArray())
					Runtime.DestroyNow(g);
				active = name;
			}
			Runtime.BeginDefer();
			try { scenes[index].Value(); }
			finally { Runtime.EndDefer(); }
			if (!first) Runtime.BroadcastAll("OnLevelWasLoaded", index);
			sceneLoaded?.Invoke(GetSceneByName(name), mode);
		}
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

	// A call that a scene wires in the inspector: copied with its target when the object is cloned.
	[Serializable]
	public class PersistentCall
	{
		public Object target;
		public string methodName;
		public object argument;
		public bool hasArgument;
		internal void Invoke(object dynamicArg)
		{
			if (target == null) return;
			object arg = hasArgument ? argument : dynamicArg;
			MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(x => x.Name == methodName)
				.OrderBy(x => x.GetParameters().Length == 1 && arg != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(arg) ? 0 : x.GetParameters().Length == 0 ? 1 : 2)
				.FirstOrDefault();
			if (m == null) { Debug.LogError("Method " + methodName + " not found on " + target); return; }
			try { m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null); }
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); }
		}
	}

	[Serializable]
	public abstract class UnityEventBase
	{
		public List<PersistentCall> persistentCalls = new List<PersistentCall>();
		// Host side: what a scene wires in the inspector (kept when cloned, remapped to the clone).
		public void AddPersistentListener(Object target, string methodName) { persistentCalls.Add(new PersistentCall { target = target, methodName = methodName }); }
		public void AddPersistentListener(Object target, string methodName, object argument) { persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, argument = argument, hasArgument = true }); }
		protected void InvokePersistent(object arg) { foreach (PersistentCall c in persistentCalls.ToArray()) c.Invoke(arg); }
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void Invoke() { InvokePersistent(null); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0) { InvokePersistent(arg0); }
	}
}
