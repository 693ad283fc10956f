// Test helper: each test starts the game as a fresh process would (statics of the game and of the
// stand-ins back to their first values, PlayerPrefs in a temp folder of its own) and runs it through
// the example's scene builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
	static Dictionary<FieldInfo, object> snapshot;

	static IEnumerable<FieldInfo> Statics()
	{
		foreach (Assembly a in new[] { typeof(Engine).Assembly, typeof(EncryptedPlayerPrefs).Assembly, typeof(GameObject).Assembly })
			foreach (Type t in a.GetTypes())
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !t.IsGenericTypeDefinition)
						yield return f;
	}

	static object Copy(object v)
	{
		if (v is Array a) return a.Clone();
		if (v is IList l) return l.Cast<object>().ToArray();
		if (v is IDictionary d) return d.Keys.Cast<object>().Select(k => new KeyValuePair<object, object>(k, d[k])).ToArray();
		if (v is ISet<string> s) return s.ToArray();
		return v;
	}

	static void Restore(FieldInfo f, object saved)
	{
		object cur = f.GetValue(null);
		if (cur is IList l && !(cur is Array) && saved is object[] items) { l.Clear(); foreach (object o in items) l.Add(o); return; }
		if (cur is IDictionary d && saved is KeyValuePair<object, object>[] pairs) { d.Clear(); foreach (var p in pairs) d[p.Key] = p.Value; return; }
		if (cur is ISet<string> s && saved is string[] ss) { s.Clear(); s.UnionWith(ss); return; }
		if (!f.IsInitOnly) f.SetValue(null, saved is Array a ? a.Clone() : saved);
	}

	// Starts the game at its Init scene and runs until the Menu scene has started. server: the
	// server stand-in's address for WWW.redirectTo; scenes: another scene set to register (the
	// library's); setup sets the device (platform, TV, joysticks) as it is before the start.
	public static string Start(string dataPath = null, string server = null, Action scenes = null, Action setup = null)
	{
		if (snapshot == null) snapshot = Statics().ToDictionary(f => f, f => Copy(f.GetValue(null)));
		else foreach (var kv in snapshot) Restore(kv.Key, kv.Value);
		dataPath = dataPath ?? Path.Combine(Path.GetTempPath(), "merge-tests", Guid.NewGuid().ToString("N"));
		Debug.toConsole = false;
		Host.Reset(dataPath);
		if (server != null) WWW.redirectTo = server;
		setup?.Invoke();
		(scenes ?? GameScenes.Register)();
		Host.StartGame();
		Host.Seconds(0.5f);
		return dataPath;
	}

	// The same data folder, started again as a new process would.
	public static void Restart(string dataPath, string server = null, Action scenes = null, Action setup = null) { PlayerPrefs.Save(); Start(dataPath, server, scenes, setup); }

	public static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

	public static void NoErrors() { Assert.DoesNotContain(Debug.log, l => l.StartsWith("Exception") || l.StartsWith("Error")); }
}
