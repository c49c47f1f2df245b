// Stand-in for the Unity engine's services and components that the scripts touch: PlayerPrefs (kept in
// memory for the process), Resources (files beside the program), Debug and Application (printed),
// Physics.OverlapSphere, and plain-state Animator, audio, particles, renderers, materials and cameras:
// nothing is drawn or played, but what was asked is remembered so the host and the tests can read it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

		public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, defaultValue);
		public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteKey(string key) => values.Remove(key);
		public static void DeleteAll() => values.Clear();
	}

	public class Sprite : Object { }

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		/// <summary>The file of that name, any extension, in the Resources folder beside the program; null when absent.</summary>
		public static T Load<T>(string path) where T : Object {
			if (!loaded.TryGetValue(path, out Object asset)) {
				string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
				string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == path) : null;
				if (file == null) return null;
				asset = typeof(T) == typeof(TextAsset) ? new TextAsset { text = File.ReadAllText(file) } : new Sprite();
				asset.name = path;
				loaded[path] = asset;
			}
			return asset as T;
		}
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
		public static void LogError(object message) => Console.WriteLine("ERROR: " + message);
	}

	public static class Application {
		public static void Quit() => Console.WriteLine("[app] quit");
		public static void OpenURL(string url) => Console.WriteLine("[app] open " + url);
	}

	public static class Physics {
		/// <summary>Every active collider whose object's position lies within the radius.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) =>
			Host.objects.Where(g => g.activeInHierarchy && Vector3.Distance(g.transform.position, position) <= radius)
				.SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled).ToArray();
	}

	public class Collider : Component {
		public bool enabled = true;
	}

	public class CharacterController : Collider {
		public bool isGrounded { get; set; }
		public Vector3 velocity { get; set; }
	}

	/// <summary>Remembers the state last played and the bools set.</summary>
	public class Animator : Behaviour {
		public float speed { get; set; } = 1f;
		public string state { get; private set; }
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration) => state = stateName;
		public void SetBool(string name, bool value) => bools[name] = value;
		public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying { get; private set; }

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip clip) { }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material;
	}

	public class MeshRenderer : Renderer { }

	public class TrailRenderer : Renderer { }

	public class Shader : Object { }

	public class Texture : Object { }

	public class RenderTexture : Texture { }

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();
		public Material(Shader shader) => this.shader = shader;
		public void SetTexture(string name, Texture value) => properties[name] = value;
		public void SetFloat(string name, float value) => properties[name] = value;
	}

	public static class Graphics {
		public static void Blit(Texture source, RenderTexture dest, Material mat) { }
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public DepthTextureMode depthTextureMode;
		/// <summary>How many times it rendered.</summary>
		public int renders { get; private set; }

		public static Camera main => Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
			.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

		public void CopyFrom(Camera other) {
			targetTexture = other.targetTexture;
			cullingMask = other.cullingMask;
			clearFlags = other.clearFlags;
			depthTextureMode = other.depthTextureMode;
		}

		/// <summary>Nothing is drawn: the camera's image effects get OnRenderImage.</summary>
		public void Render() {
			renders++;
			Host.Send(gameObject, "OnRenderImage", new RenderTexture(), targetTexture);
		}
	}
}

namespace UnityStandardAssets.ImageEffects {
	using UnityEngine;

	/// <summary>Stand-in for the Standard Assets base of image effects: a shader and the material made from it.</summary>
	public class ImageEffectBase : MonoBehaviour {
		public Shader shader;
		Material made;
		protected Material material => made ?? (made = new Material(shader));
	}
}

namespace UnityEngine.Advertisements {
	/// <summary>Stand-in for the ads plug-in: the scripts import its namespace and call nothing.</summary>
	public static class Advertisement { }
}
