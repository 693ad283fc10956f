// Stand-in of Unity's player loop (not the engine): script messages found by reflection, the
// lifecycle (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy),
// coroutines, Invoke, Destroy, Instantiate's deep clone and the frame loop that Host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float unscaledTime { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float fixedTime { get; internal set; }
		public static float timeScale = 1;
		public static int frameCount { get; internal set; }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal object waitingFor;
		internal float resumeAt;
		internal bool done;
		internal int yieldFrame;
	}

	internal static class Runtime
	{
		internal static int assetMode;
		internal static int deferDepth;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> deferred = new List<GameObject>();
		static readonly List<MonoBehaviour> startQueue = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static float fixedAccumulator;

		class Invocation { public MonoBehaviour owner; public string method; public float at, repeat; }

		internal static void Reset()
		{
			objects.Clear(); deferred.Clear(); startQueue.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear();
			assetMode = 0; deferDepth = 0; fixedAccumulator = 0;
			Time.time = 0; Time.unscaledTime = 0; Time.frameCount = 0; Time.timeScale = 1; Time.fixedTime = 0;
			Time.deltaTime = Time.unscaledDeltaTime = 0;
		}

		internal static void Register(GameObject go)
		{
			if (go.isAsset) return;
			objects.Add(go);
			if (deferDepth > 0) deferred.Add(go);
		}

		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToArray(); }

		internal static IEnumerable<Object> FindObjects(Type type)
		{
			foreach (GameObject g in Live())
			{
				if (!g.activeInHierarchy) continue;
				if (type == typeof(GameObject)) { yield return g; continue; }
				foreach (Component c in g.components.ToArray())
					if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
			}
		}

		// ---- messages ----
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo>>();
		internal static MethodInfo FindMethod(Type t, string name)
		{
			Dictionary<string, MethodInfo> d;
			if (!methodCache.TryGetValue(t, out d)) methodCache[t] = d = new Dictionary<string, MethodInfo>();
			MethodInfo m;
			if (!d.TryGetValue(name, out m))
			{
				for (Type x = t; x != null && m == null; x = x.BaseType)
					m = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(mi => mi.Name == name).OrderBy(mi => mi.GetParameters().Length).FirstOrDefault();
				d[name] = m;
			}
			return m;
		}

		internal static object Call(Component c, string name, params object[] args)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] a = ps.Length == 0 ? null : ps.Select((p, i) => args != null && i < args.Length ? args[i] : (p.HasDefaultValue ? p.DefaultValue : null)).ToArray();
			try
			{
				object r = m.Invoke(c, a);
				if (r is IEnumerator e && c is MonoBehaviour mb && (name == "Start" || name == "OnLevelWasLoaded")) return StartCoroutine(mb, e, null);
				return r;
			}
			catch (TargetInvocationException ex) { Debug.LogException(ex.InnerException); return null; }
		}

		internal static void SendMessage(GameObject go, string method, object value)
		{
			// A message that no script on the object answers is dropped silently here, whereas
			// Unity's SendMessage by default requires a receiver and logs an error when none is
			// found.
			foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb && mb.live) Call(c, method, value);
		}

		// ---- lifecycle ----
		internal static void Refresh(GameObject go)
		{
			if (go.isAsset || go.destroyed || deferDepth > 0 && IsDeferred(go)) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (active && !mb.awoken) { mb.awoken = true; Call(mb, "Awake"); active = go.activeInHierarchy; }
				bool want = active && mb.enabled && !mb.destroyed;
				if (want && !mb.live)
				{
					mb.live = true;
					if (!mb.started && !mb.startQueued) { mb.startQueued = true; startQueue.Add(mb); }
					Call(mb, "OnEnable");
				}
				else if (!want && mb.live)
				{
					mb.live = false;
					Call(mb, "OnDisable");
				}
			}
			if (!go.activeInHierarchy) StopCoroutines(null, co => co.owner.go == go);
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		static bool IsDeferred(GameObject go)
		{
			for (Transform t = go.transform; t != null; t = t.parent) if (deferred.Contains(t.gameObject)) return true;
			return false;
		}

		internal static void BeginDefer() { deferDepth++; }
		internal static void EndDefer()
		{
			if (--deferDepth > 0) return;
			GameObject[] list = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject g in list) foreach (Component c in g.components) if (!(c is Transform)) FillSerializedDefaults(c, 0);
			foreach (GameObject g in list) if (g.transform.parent == null || !list.Contains(g.transform.parent.gameObject)) Refresh(g);
		}

		static void RunStarts()
		{
			while (startQueue.Count > 0)
			{
				MonoBehaviour[] batch = startQueue.ToArray();
				startQueue.Clear();
				foreach (MonoBehaviour mb in batch)
				{
					mb.startQueued = false;
					if (mb.started || mb.destroyed) continue;
					if (!mb.live) continue; // queued again when enabled
					mb.started = true;
					Call(mb, "Start");
				}
			}
		}

		// As Unity: a behaviour enabled during the pass gets its first call in the next pass.
		static void Broadcast(string message)
		{
			List<MonoBehaviour> due = Live().SelectMany(g => g.components.ToArray()).OfType<MonoBehaviour>().Where(mb => mb.live && mb.started && !mb.destroyed && FindMethod(mb.GetType(), message) != null).ToList();
			foreach (MonoBehaviour mb in due)
				if (mb.live && !mb.destroyed) Call(mb, message);
		}

		internal static void BroadcastAll(string message, params object[] args)
		{
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToArray())
					if (c is MonoBehaviour mb && mb.live && !mb.destroyed && FindMethod(mb.GetType(), message) != null) Call(mb, message, args);
		}

		internal static void Frame(float dt)
		{
			Time.frameCount++;
			Time.unscaledDeltaTime = dt;
			Time.unscaledTime += dt;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			float frameDelta = Time.deltaTime;
			// Each frame here runs as many fixed steps as the accumulated time allows, with no
			// cap, while Unity limits deltaTime and the fixed-step catch-up of one frame by
			// Time.maximumDeltaTime.
			while (Time.timeScale > 0 && fixedAccumulator >= Time.fixedDeltaTime - 1e-5f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				Physics.Step();
				RunStarts();
			}
			Time.deltaTime = frameDelta;
			RunStarts();
			Broadcast("Update");
			RunInvokes();
			ResumeCoroutines(w => !(w is WaitForEndOfFrame));
			Broadcast("LateUpdate");
			ResumeCoroutines(w => w is WaitForEndOfFrame);
			// Destruction runs after the end-of-frame coroutines here, whereas Unity destroys
			// objects after the update loop but before rendering, and so before WaitForEndOfFrame
			// resumes.
			RunDestroys();
			SceneManagement.SceneManager.ProcessPending();
			PlayerPrefs.Flush();
			Input.EndFrame();
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy && deferDepth == 0)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine { owner = owner, methodName = methodName };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception ex) { Debug.LogException(ex); Finish(co); return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { Finish(co); return; }
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator nested && !(cur is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
				co.waitingFor = cur;
				co.yieldFrame = Time.frameCount;
				if (cur is WaitForSeconds ws) co.resumeAt = Time.time + ws.seconds;
				return;
			}
		}

		static void Finish(Coroutine co) { co.done = true; coroutines.Remove(co); }

		static bool Ready(Coroutine co)
		{
			object w = co.waitingFor;
			if (w is WaitForSeconds) return Time.time >= co.resumeAt - 1e-5f;
			if (w is CustomYieldInstruction cy) return !cy.keepWaiting;
			if (w is Coroutine other) return other.done;
			return true;
		}

		static void ResumeCoroutines(Func<object, bool> kind)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || !coroutines.Contains(co) || !kind(co.waitingFor)) continue;
				if (co.yieldFrame == Time.frameCount && !(co.waitingFor is WaitForEndOfFrame)) continue;
				if (Ready(co)) Advance(co);
			}
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in coroutines.ToArray())
				if ((owner == null || co.owner == owner) && which(co)) Finish(co);
		}

		// ---- invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			invokes.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		internal static void CancelInvoke(MonoBehaviour owner, string method) { invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method)); }
		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.ToArray())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.at - 1e-5f || !inv.owner.gameObject.activeInHierarchy) continue;
				if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
				Call(inv.owner, inv.method);
			}
		}

		// ---- destroy ----
		internal static void Destroy(Object obj, float t)
		{
			if (obj == null) return;
			destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		static void RunDestroys()
		{
			foreach (var kv in destroyQueue.ToArray())
			{
				if (Time.time < kv.Value - 1e-5f) continue;
				destroyQueue.Remove(kv);
				DestroyNow(kv.Key);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject go)
			{
				if (go.transform.parent != null) { go.transform.parent.children.Remove(go.transform); go.transform.parentTr = null; }
				DestroyTree(go);
			}
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb) { if (mb.live) { mb.live = false; Call(mb, "OnDisable"); } if (mb.awoken) Call(mb, "OnDestroy"); StopCoroutines(mb, x => true); CancelInvoke(mb, null); }
				// A Transform passed here is removed like any other component, while Unity refuses
				// to destroy a Transform and reports an error.
				c.gameObject.components.Remove(c);
				c.destroyed = true;
			}
			else obj.destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.live) { mb.live = false; Call(mb, "OnDisable"); }
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
			StopCoroutines(null, co => co.owner.go == go);
			invokes.RemoveAll(i => i.owner.go == go);
			foreach (Component c in go.components) c.destroyed = true;
			go.destroyed = true;
			objects.Remove(go);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			// Objects other than GameObjects and components are deep-copied here and keep their
			// name unchanged, while Unity's Instantiate appends "(Clone)" to the name of these
			// copies too.
			if (srcGo == null) return (Object)CopyValue(original, new Dictionary<object, object>(), true);
			Dictionary<object, object> map = new Dictionary<object, object>();
			int savedAsset = assetMode;
			assetMode = 0;
			BeginDefer();
			GameObject copy;
			try
			{
				copy = CloneTree(srcGo, map);
				foreach (var pair in map.ToArray())
					if (pair.Key is Component sc) CopyFields(sc, (Component)pair.Value, map);
				copy.name = srcGo.name + "(Clone)";
				Transform t = copy.transform;
				if (parent != null) { t.parentTr = parent; parent.children.Add(t); }
				if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
				else if (parent != null && worldSpace) { t.position = srcGo.transform.position; t.rotation = srcGo.transform.rotation; }
			}
			finally { assetMode = savedAsset; }
			EndDefer();
			return original is GameObject ? copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			GameObject dst = new GameObject(src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			dst.tag = src.tag; dst.layer = src.layer; dst.active = src.active;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = dst;
				dst.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentTr = dst.transform;
				dst.transform.children.Add(cc.transform);
				deferred.Remove(cc);
			}
			return dst;
		}

		static IEnumerable<FieldInfo> SerializedFields(Type t)
		{
			for (Type x = t; x != null && x != typeof(Object); x = x.BaseType)
				foreach (FieldInfo f in x.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsNotSerialized || f.IsInitOnly) continue;
					bool own = x.Assembly == typeof(Runtime).Assembly;
					if (own || f.IsPublic || f.IsDefined(typeof(SerializeField), false)) { if (own || Serializable(f.FieldType)) yield return f; }
				}
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract) return false;
			// Dictionaries and other types marked Serializable in the base library pass here, and
			// nested or multidimensional arrays and lists of lists pass the checks above; Unity's
			// serializer skips all of these.
			return t.IsSerializable || t.Namespace != null && t.Namespace.StartsWith("UnityEngine");
		}

		// As Unity's serializer does: serialized strings, arrays, lists and [Serializable] classes are never null.
		internal static void FillSerializedDefaults(object o, int depth)
		{
			if (depth > 7 || o.GetType().Assembly == typeof(Runtime).Assembly) return;
			foreach (FieldInfo f in SerializedFields(o.GetType()))
			{
				Type t = f.FieldType;
				object cur = f.GetValue(o);
				if (cur != null)
				{
					if (cur is Array arr && !typeof(Object).IsAssignableFrom(t.GetElementType())) { foreach (object e in arr) if (e != null && e.GetType().IsClass && e.GetType().IsSerializable && !(e is string)) FillSerializedDefaults(e, depth + 1); }
					else if (t.IsClass && !(cur is Object) && !(cur is string) && t.IsSerializable && !(cur is IList)) FillSerializedDefaults(cur, depth + 1);
					continue;
				}
				if (t == typeof(string)) f.SetValue(o, "");
				else if (t.IsArray) f.SetValue(o, Array.CreateInstance(t.GetElementType(), 0));
				else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(t));
				else if (t.IsClass && !typeof(Object).IsAssignableFrom(t) && t.IsSerializable && t.GetConstructor(Type.EmptyTypes) != null)
				{
					object v = Activator.CreateInstance(t);
					FillSerializedDefaults(v, depth + 1);
					f.SetValue(o, v);
				}
			}
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map, false));
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool forceCopy)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			object mapped;
			if (map.TryGetValue(v, out mapped)) return mapped;
			if (v is Object && !forceCopy) return v;
			if (v is Array arr)
			{
				Array na = Array.CreateInstance(arr.GetType().GetElementType(), arr.Length);
				for (int i = 0; i < arr.Length; i++) na.SetValue(CopyValue(arr.GetValue(i), map, false), i);
				return na;
			}
			if (v is IList list && v.GetType().IsGenericType)
			{
				IList nl = (IList)Activator.CreateInstance(v.GetType());
				foreach (object o in list) nl.Add(CopyValue(o, map, false));
				return nl;
			}
			Type t = v.GetType();
			if (t.IsValueType && t.Namespace == "UnityEngine") return v;
			if (!t.IsSerializable && !(v is Object) && !(t.Namespace ?? "").StartsWith("UnityEngine")) return v;
			object copy = t.IsValueType ? v : Activator.CreateInstance(t, true);
			if (!t.IsValueType) map[v] = copy;
			CopyFields(v, copy, map);
			if (copy is Object o2) o2.name = ((Object)v).name;
			return copy;
		}
	}
}
