// Stand-in of Unity's platform services (not a device): Application, Screen, SystemInfo, Cursor,
// QualitySettings, PlayerPrefs persisted to a file, Debug on the console, Resources, JsonUtility,
// WWW over real HTTP and the few Android Java calls that the scripts make. Defaults are settable.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17, tvOS = 31 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum CursorLockMode { None, Locked, Confined }

	public static class Application
	{
		public static bool isEditor = false;
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
		public static string persistentDataPath = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-standin");
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string absoluteURL = "";
		public static bool isQuitting { get; private set; }
		public static readonly List<string> openedURLs = new List<string>();
		public static readonly List<string> externalEvals = new List<string>();
		/// <summary>
		/// The URL is only recorded in this stub, unlike Unity, which opens it in the system
		/// browser; ExternalEval likewise only records its script.
		/// </summary>
		public static void OpenURL(string url) { openedURLs.Add(url); }
		public static void ExternalEval(string script) { externalEvals.Add(script); }
		/// <summary>
		/// The process keeps running after Quit in this stub, unlike a Unity player, which closes.
		/// </summary>
		public static void Quit() { isQuitting = true; Runtime.BroadcastAll("OnApplicationQuit"); PlayerPrefs.Save(); }
		internal static void ResetAll() { isQuitting = false; openedURLs.Clear(); externalEvals.Clear(); }
	}

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static float dpi = 440;
		// Set to AutoRotation, the screen turns to the device's own orientation (Input.deviceOrientation)
		// where its autorotateTo flag allows, else stays as it is, as in Unity.
		static ScreenOrientation nastavena = ScreenOrientation.LandscapeLeft, zobrazena = ScreenOrientation.LandscapeLeft;
		public static ScreenOrientation orientation
		{
			get
			{
				if (nastavena != ScreenOrientation.AutoRotation) return zobrazena = nastavena;
				DeviceOrientation d = Input.deviceOrientation;
				if (d == DeviceOrientation.Portrait ? autorotateToPortrait : d == DeviceOrientation.PortraitUpsideDown ? autorotateToPortraitUpsideDown : d == DeviceOrientation.LandscapeLeft ? autorotateToLandscapeLeft : d == DeviceOrientation.LandscapeRight && autorotateToLandscapeRight) zobrazena = (ScreenOrientation)d;
				return zobrazena;
			}
			set { nastavena = value; }
		}
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static int sleepTimeout;
	}
	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class SystemInfo
	{
		public static bool supportsGyroscope = true;
		public static int systemMemorySize = 2048;
		public static int processorFrequency = 1800;
	}

	public static class Cursor
	{
		public static bool visible = true;
		public static CursorLockMode lockState = CursorLockMode.None;
	}

	public static class QualitySettings
	{
		public static int antiAliasing;
		public static int level { get; private set; }
		/// <summary>
		/// applyExpensiveChanges is ignored and no other setting changes in this stub, unlike
		/// Unity, which applies the settings of that level.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel() { return level; }
	}

	public static class PlayerPrefs
	{
		class Store { public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>(); public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>(); public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>(); }
		static Store store;
		static bool dirty;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }
		static Store Loaded
		{
			get
			{
				if (store == null)
				{
					try { store = File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store(); }
					catch (Exception) { store = new Store(); }
				}
				return store;
			}
		}
		public static int GetInt(string key, int defaultValue = 0) { int v; return Loaded.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { float v; return Loaded.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Loaded.strings.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { Remove(key); Loaded.ints[key] = value; dirty = true; }
		public static void SetFloat(string key, float value) { Remove(key); Loaded.floats[key] = value; dirty = true; }
		public static void SetString(string key, string value) { Remove(key); Loaded.strings[key] = value; dirty = true; }
		public static bool HasKey(string key) { return Loaded.ints.ContainsKey(key) || Loaded.floats.ContainsKey(key) || Loaded.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Remove(key); dirty = true; }
		static void Remove(string key) { Loaded.ints.Remove(key); Loaded.floats.Remove(key); Loaded.strings.Remove(key); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonSerializer.Serialize(Loaded));
			dirty = false;
		}
		internal static void Flush() { if (dirty) Save(); }
		// Forgets the in-memory copy so the next read loads the file at persistentDataPath again.
		internal static void Reload() { store = null; dirty = false; }
	}

	public static class Debug
	{
		public static readonly List<string> log = new List<string>();
		public static bool toConsole = true;
		static void Write(string kind, object message)
		{
			string line = kind + message;
			lock (log) { log.Add(line); if (log.Count > 5000) log.RemoveAt(0); }
			if (toConsole) Console.WriteLine(line);
		}
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogErrorFormat(string format, params object[] args) { Write("Error: ", string.Format(format, args)); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public static class Resources
	{
		public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object
		{
			Object o = Load(path);
			if (o is GameObject g && !typeof(GameObject).IsAssignableFrom(typeof(T))) return g.GetComponent<T>();
			return o as T;
		}
		/// <summary>
		/// Any path asked for as a Font gives a new, empty Font in this stub, unlike Unity, which
		/// only finds its own built-in assets.
		/// </summary>
		public static Object GetBuiltinResource(Type type, string path) { Object o = Load(path); if (o == null && type == typeof(Font)) { o = new Font(); o.name = path; assets[path] = o; } return o; }
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) { return (T)Read(JsonDocument.Parse(json).RootElement, typeof(T)); }
		static object Read(JsonElement e, Type t)
		{
			if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.ToString();
			if (t == typeof(int)) return e.GetInt32();
			if (t == typeof(float)) return (float)e.GetDouble();
			if (t == typeof(double)) return e.GetDouble();
			if (t == typeof(bool)) return e.GetBoolean();
			if (t == typeof(long)) return e.GetInt64();
			if (t.IsEnum) return Enum.ToObject(t, e.GetInt32());
			if (t.IsArray)
			{
				Type et = t.GetElementType();
				JsonElement[] items = e.ValueKind == JsonValueKind.Array ? e.EnumerateArray().ToArray() : new JsonElement[0];
				Array a = Array.CreateInstance(et, items.Length);
				for (int i = 0; i < items.Length; i++) a.SetValue(Read(items[i], et), i);
				return a;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)Activator.CreateInstance(t);
				if (e.ValueKind == JsonValueKind.Array) foreach (JsonElement i in e.EnumerateArray()) l.Add(Read(i, t.GetGenericArguments()[0]));
				return l;
			}
			object o = Activator.CreateInstance(t);
			if (e.ValueKind != JsonValueKind.Object) return o;
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
				JsonElement v;
				if (e.TryGetProperty(f.Name, out v) && v.ValueKind != JsonValueKind.Null) f.SetValue(o, Read(v, f.FieldType));
			}
			return o;
		}
	}

	// Real HTTP GET. WWW.redirectTo points every URL's scheme and host at one server (the local
	// stand-in), so no run reaches an outside address.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public static string redirectTo = Environment.GetEnvironmentVariable("WWW_REDIRECT") ?? "http://127.0.0.1:8765";
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task<HttpResponseMessage> request;
		byte[] data;
		string err;
		bool finished;

		public WWW(string url)
		{
			string target = url;
			Uri u;
			if (!string.IsNullOrEmpty(redirectTo) && Uri.TryCreate(url, UriKind.Absolute, out u))
				target = redirectTo.TrimEnd('/') + u.PathAndQuery;
			try { request = client.GetAsync(target); }
			catch (Exception ex) { err = ex.Message; finished = true; }
		}

		void Complete()
		{
			if (finished) return;
			try
			{
				HttpResponseMessage r = request.GetAwaiter().GetResult();
				data = r.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
				if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (Exception ex) { err = (ex.InnerException ?? ex).Message; data = new byte[0]; }
			finished = true;
		}

		// A coroutine waiting on it resumes once the response is in (the next frame), so runs don't race the network.
		public override bool keepWaiting { get { Complete(); return false; } }
		public string error { get { Complete(); return err; } }
		public byte[] bytes { get { Complete(); return data ?? new byte[0]; } }
		public string text { get { Complete(); return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture { get { Complete(); Texture2D t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		// The few Java answers the scripts read: UI mode 1 is normal, 4 is a TV.
		public static int uiModeType = 1;
		internal readonly string className;
		readonly Dictionary<string, object> fields = new Dictionary<string, object>();
		/// <summary>
		/// The arguments are ignored and no Java object is made in this stub, unlike Unity, which
		/// calls the Java constructor.
		/// </summary>
		public AndroidJavaObject(string className, params object[] args) { this.className = className; }
		public T Get<T>(string fieldName)
		{
			if (className == "android.util.DisplayMetrics" && (fieldName == "xdpi" || fieldName == "ydpi") && !fields.ContainsKey(fieldName)) return (T)(object)Screen.dpi;
			object v; return fields.TryGetValue(fieldName, out v) ? (T)v : default(T);
		}
		public void Set<T>(string fieldName, T val) { fields[fieldName] = val; }
		/// <summary>
		/// Only getMetrics does anything in this stub, filling the given DisplayMetrics from
		/// Screen; other methods do nothing, where Unity would call into Java.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "getMetrics" && args.Length == 1 && args[0] is AndroidJavaObject m)
			{ m.Set("xdpi", Screen.dpi); m.Set("ydpi", Screen.dpi); m.Set("widthPixels", Screen.width); m.Set("heightPixels", Screen.height); }
		}
		/// <summary>
		/// The answer depends only on the method name, not on the class or the arguments, in this
		/// stub; Unity calls the real Java method.
		/// </summary>
		public T Call<T>(string methodName, params object[] args)
		{
			switch (methodName)
			{
				case "getSystemService": return (T)(object)new AndroidJavaObject("android.app.UiModeManager");
				case "getWindowManager": return (T)(object)new AndroidJavaObject("android.view.WindowManager");
				case "getDefaultDisplay": return (T)(object)new AndroidJavaObject("android.view.Display");
				case "getCurrentModeType": return (T)(object)uiModeType;
			}
			// A plain Exception is thrown here, unlike Unity, which raises AndroidJavaException
			// for a missing Java method.
			throw new Exception("java.lang.NoSuchMethodError: " + className + "." + methodName);
		}
		public T GetStatic<T>(string fieldName)
		{
			switch (fieldName)
			{
				case "currentActivity": return (T)(object)new AndroidJavaObject("android.app.Activity");
				case "UI_MODE_SERVICE": return (T)(object)new AndroidJavaObject("java.lang.String");
				case "UI_MODE_TYPE_TELEVISION": return (T)(object)4;
				case "UI_MODE_TYPE_NORMAL": return (T)(object)1;
			}
			throw new Exception("java.lang.NoSuchFieldError: " + className + "." + fieldName);
		}
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
