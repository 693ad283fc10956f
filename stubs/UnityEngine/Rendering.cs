// Stand-in of Unity's rendering, animation and audio components (not a renderer or a sound
// device): they keep and record what the scripts set; an AudioSource plays for its clip's length.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object { public int width = 2, height = 2; }
	public class Texture2D : Texture
	{
		public byte[] data;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] bytes)
		{
			data = bytes;
			// PNG: width and height are the IHDR chunk's first two big-endian ints.
			if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
				return true;
			}
			return bytes != null && bytes.Length > 0;
		}
	}
	public class Cubemap : Texture { }
	public class RenderTexture : Texture { }
	public class Font : Object { public Material material = new Material((Shader)null); }
	public class Sprite : Object { }
	public class Mesh : Object { }
	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		readonly Dictionary<string, object> props = new Dictionary<string, object>();
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; foreach (var kv in source.props) props[kv.Key] = kv.Value; }
		Material() { }
		public void SetColor(string n, Color c) { if (n == "_Color") color = c; else props[n] = c; }
		public Color GetColor(string n) { return n == "_Color" ? color : props.TryGetValue(n, out object v) ? (Color)v : Color.clear; }
		public void SetFloat(string n, float v) { props[n] = v; }
		public float GetFloat(string n) { return props.TryGetValue(n, out object v) ? (float)v : 0; }
		public void SetTexture(string n, Texture t) { if (n == "_MainTex") mainTexture = t; else props[n] = t; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] sharedMaterials = new Material[0];
		[NonSerialized] bool ownCopy;
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { if (sharedMaterials.Length == 0) sharedMaterials = new Material[1]; sharedMaterials[0] = value; ownCopy = false; }
		}
		// Reading .material makes this renderer's own copy of its first material, as Unity does.
		public Material material
		{
			get
			{
				if (!ownCopy && sharedMaterial != null) { sharedMaterials = (Material[])sharedMaterials.Clone(); sharedMaterials[0] = new Material(sharedMaterials[0]) { name = sharedMaterials[0].name + " (Instance)" }; ownCopy = true; }
				return sharedMaterial;
			}
			set { sharedMaterial = value; ownCopy = true; }
		}
		public Material[] materials
		{
			get { if (!ownCopy) { sharedMaterials = sharedMaterials.Select(m => m == null ? null : new Material(m) { name = m.name + " (Instance)" }).ToArray(); ownCopy = true; } return sharedMaterials; }
			set { sharedMaterials = value; ownCopy = true; }
		}
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float depth;
		public float nearClipPlane = 0.3f, farClipPlane = 1000;
		public bool orthographic;
		public float orthographicSize = 5;
		public Color backgroundColor = Color.black;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public RenderTexture targetTexture;
		public static Camera main { get { return Runtime.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public static Camera[] allCameras { get { return Runtime.FindObjects(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); } }
		public readonly List<Cubemap> renderedCubemaps = new List<Cubemap>();
		public bool RenderToCubemap(Cubemap cubemap) { renderedCubemaps.Add(cubemap); return true; }
		public void Render() { }
	}
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1; }

	// Keeps the last values the scripts set, so a host or a test can read what would be shown.
	public class Animator : Behaviour
	{
		public float speed = 1;
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
		public string lastPlayed;
		public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		public void Play(string stateName) { lastPlayed = stateName; }
		public void Play(string stateName, int layer) { lastPlayed = stateName; }
		public void Play(string stateName, int layer, float normalizedTime) { lastPlayed = stateName; }
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public static class AudioListener
	{
		public static bool pause;
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		[NonSerialized] float endsAt = -1;
		[NonSerialized] public readonly List<string> played = new List<string>();
		public bool isPlaying { get { return endsAt >= 0 && (loop || Time.unscaledTime < endsAt); } }
		public float time { get { return clip == null || endsAt < 0 ? 0 : Mathf.Max(0, clip.length - (endsAt - Time.unscaledTime)); } }
		public void Play() { if (clip == null) return; endsAt = Time.unscaledTime + clip.length; played.Add(clip.name); }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); if (endsAt >= 0) endsAt += delay; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played.Add(c.name); }
		public void Stop() { endsAt = -1; }
		public void Pause() { endsAt = -1; }
		public void UnPause() { Play(); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool isStopped { get { return !isPlaying; } }
		public int playCount;
		public void Play() { isPlaying = true; playCount++; }
		public void Play(bool withChildren) { Play(); }
		public void Stop() { isPlaying = false; }
		public void Stop(bool withChildren) { Stop(); }
		public void Clear() { }
		public void Pause() { isPlaying = false; }
	}
}
