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
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] bytes)
		{
			// PNG: width and height are the IHDR chunk's first two big-endian ints.
			if (bytes != null && bytes.Length >= 24 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
			{
				width = bytes[16] << 24 | bytes[17] << 16 | bytes[18] << 8 | bytes[19];
				height = bytes[20] << 24 | bytes[21] << 16 | bytes[22] << 8 | bytes[23];
				return true;
			}
			// Any non-empty data counts as loaded here, and only a PNG header changes the size;
			// Unity decodes PNG and JPG data and returns false for data it can't decode.
			return bytes != null && bytes.Length > 0;
		}
	}
	public class Cubemap : Texture { }
	public class Font : Object { public Material material = new Material((Shader)null); }
	public class Sprite : Object { }
	public class Shader : Object { }

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { name = source.name; shader = source.shader; color = source.color; mainTexture = source.mainTexture; }
		Material() { }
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
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float nearClipPlane = 0.3f;
		public Color backgroundColor = Color.black;
		public static Camera main { get { return Runtime.FindObjects(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		public readonly List<Cubemap> renderedCubemaps = new List<Cubemap>();
		public bool RenderToCubemap(Cubemap cubemap) { renderedCubemaps.Add(cubemap); return true; }
	}

	// Keeps the last values the scripts set, so a host or a test can read what would be shown.
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		public readonly List<string> triggers = new List<string>();
		public void SetTrigger(string name) { triggers.Add(name); parameters[name] = true; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		/// <summary>
		/// Play does nothing here, while Unity's Animator switches to the named state.
		/// </summary>
		public void Play(string stateName, int layer, float normalizedTime) { }
	}

	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency == 0 ? 0 : (float)samples / frequency; } }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, playOnAwake = true;
		[NonSerialized] float endsAt = -1;
		[NonSerialized] public readonly List<string> played = new List<string>();
		public bool isPlaying { get { return endsAt >= 0 && (loop || Time.unscaledTime < endsAt); } }
		public float time { get { return clip == null || endsAt < 0 ? 0 : Mathf.Max(0, clip.length - (endsAt - Time.unscaledTime)); } }
		public void Play() { if (clip == null) return; endsAt = Time.unscaledTime + clip.length; played.Add(clip.name); }
		public void PlayDelayed(float delay) { Play(); if (endsAt >= 0) endsAt += delay; }
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) played.Add(c.name); }
		public void Stop() { endsAt = -1; }
	}

	public class ParticleSystem : Component
	{
		/// <summary>
		/// Play and Stop do nothing here, unlike Unity, which starts and stops the system's
		/// emission.
		/// </summary>
		public void Play() { }
		public void Stop() { }
	}
}
