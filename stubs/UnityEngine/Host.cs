// Stand-in for the Unity player: the scenes in build order, the frame loop (Start, FixedUpdate, Update,
// coroutines and Invoke in scaled time, LateUpdate, OnRenderImage, scene loads at the end of the frame),
// the keys, and the trigger and visibility messages that physics and the renderer would send. Host's
// public members exist only here: the example and the tests call them to play the engine's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public static class Host {
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> starting = new List<Component>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool filling;
		static readonly List<(string name, Action fill)> scenes = new List<(string, Action)>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static bool inFrame;
		static int pendingLoad = -1;
		static int frameCount;
		// The running totals are kept in double, as Unity's own clock is, so long runs do not drift.
		static double realtime, scaledTime;

		/// <summary>Adds a scene to the build list; fill creates its objects and sets their fields.</summary>
		public static void AddScene(string name, Action fill) => scenes.Add((name, fill));

		/// <summary>Keys pressed for the next frame.</summary>
		public static void Press(KeyCode key) => keys.Add(key);

		/// <summary>Two colliders touch: each object gets OnTriggerEnter with the other's collider.</summary>
		public static void Enter(GameObject a, GameObject b) {
			Send(a, "OnTriggerEnter", b.GetComponent<Collider>());
			Send(b, "OnTriggerEnter", a.GetComponent<Collider>());
		}

		public static void Visible(GameObject go, bool visible) => Send(go, visible ? "OnBecameVisible" : "OnBecameInvisible");

		/// <summary>Frames of the given length until that much real time has passed.</summary>
		public static void Run(float seconds, float step = 0.02f) {
			for (float t = 0; t < seconds - step / 2; t += step) Frame(step);
		}

		public static void Frame(float seconds = 0.02f) {
			inFrame = true;
			frameCount++;
			Time.realtimeSinceStartup = (float)(realtime += seconds);
			Time.deltaTime = seconds * Time.timeScale;
			Time.time = (float)(scaledTime += Time.deltaTime);

			foreach (Component c in starting.ToList()) {
				starting.Remove(c);
				if (!c.live || c.started) continue;
				c.started = true;
				if (Call(c, "Start") is IEnumerator e) StartRoutine((MonoBehaviour)c, e, null);
			}
			if (Time.timeScale > 0) Each("FixedUpdate");
			Each("Update");
			foreach (Routine r in routines.ToList()) {
				if (routines.Contains(r) && r.Ready(frameCount)) Advance(r);
			}
			foreach (var call in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList()) {
				if (invokes.Remove(call)) Call(call.owner, call.method);
			}
			Each("LateUpdate");
			foreach (Camera cam in Live<Camera>()) cam.Render();
			foreach (AsyncOperation op in loading.ToList()) {
				op.progress = Math.Min(1f, op.progress + 0.25f);
				if (op.progress < 1f) continue;
				loading.Remove(op);
				op.isDone = true;
				pendingLoad = op.scene;
			}
			inFrame = false;
			if (pendingLoad >= 0) {
				int index = pendingLoad;
				pendingLoad = -1;
				Load(index);
			}
			keys.Clear();
		}

		static IEnumerable<T> Live<T>() where T : Component =>
			objects.ToList().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>().ToList()).Where(c => c.live);

		static void Each(string message) {
			foreach (Component c in Live<MonoBehaviour>()) {
				if (c.live && c.started) Call(c, message);
			}
		}

		// ---- scenes

		internal static int SceneIndex(string name) => scenes.FindIndex(s => s.name == name);

		internal static void Load(int index) {
			if (inFrame) {
				pendingLoad = index;
				return;
			}
			foreach (GameObject go in objects.Where(g => !g.kept && g.transform.parent == null).ToList()) go.Destroy();
			SceneManager.active = new Scene(scenes[index].name);
			filling = true;
			try {
				scenes[index].fill();
			} finally {
				filling = false;
			}
			Wake(objects);
			SceneManager.Loaded();
		}

		internal static AsyncOperation LoadAsync(int index) {
			var op = new AsyncOperation { scene = index };
			loading.Add(op);
			return op;
		}

		// ---- objects

		internal static void Register(GameObject go) => objects.Add(go);

		internal static IEnumerable<GameObject> Tree(GameObject go) =>
			new[] { go }.Concat(go.transform.children.ToList().SelectMany(t => Tree(t.gameObject)));

		internal static void Activate(GameObject go) => Wake(Tree(go));

		/// <summary>Awake and OnEnable for the components of those objects that are active, in order.</summary>
		static void Wake(IEnumerable<GameObject> gameObjects) {
			foreach (GameObject g in gameObjects.ToList()) {
				if (g.activeInHierarchy) foreach (Component c in g.components.ToList()) c.Wake();
			}
		}

		internal static void Deactivate(GameObject go) {
			foreach (GameObject g in Tree(go).ToList()) {
				foreach (Component c in g.components.ToList()) {
					c.TurnOff();
					routines.RemoveAll(r => r.owner == c);
				}
			}
		}

		internal static void Forget(Component c) {
			starting.Remove(c);
			routines.RemoveAll(r => r.owner == c);
			invokes.RemoveAll(i => i.owner == c);
		}

		// ---- messages, found by reflection, private or public

		internal static MethodInfo Method(Type type, string name, int args) {
			if (methods.TryGetValue((type, name, args), out MethodInfo found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= args)
					.OrderByDescending(m => m.GetParameters().Length).FirstOrDefault();
			}
			return methods[(type, name, args)] = found;
		}

		internal static object Call(Component c, string name, params object[] args) {
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m == null) return null;
			try {
				return m.Invoke(c, args.Take(m.GetParameters().Length).ToArray());
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Calls the method on every script of the object, enabled or not; returns how many had it.</summary>
		internal static int Send(GameObject go, string name, params object[] args) {
			int count = 0;
			foreach (MonoBehaviour c in go.components.OfType<MonoBehaviour>().ToList()) {
				if (Method(c.GetType(), name, args.Length) == null) continue;
				count++;
				Call(c, name, args);
			}
			return count;
		}

		// ---- coroutines and Invoke, in scaled time

		sealed class Routine {
			public MonoBehaviour owner;
			public string name;
			public IEnumerator steps;
			public object wait;
			public float until;
			public int frame;

			public bool Ready(int now) => wait switch {
				WaitForSeconds _ => Time.time >= until,
				AsyncOperation op => op.isDone,
				_ => now > frame,
			};
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name) {
			var r = new Routine { owner = owner, name = name, steps = routine };
			routines.Add(r);
			Advance(r);
			return new Coroutine();
		}

		/// <summary>Runs the coroutine to its next yield, or removes it when it ends or throws.</summary>
		static void Advance(Routine r) {
			bool more = false;
			try {
				more = r.steps.MoveNext();
			} finally {
				if (!more) routines.Remove(r);
			}
			if (!more) return;
			r.wait = r.steps.Current;
			r.frame = frameCount;
			if (r.wait is WaitForSeconds w) r.until = Time.time + w.seconds;
		}

		internal static void StopRoutines(MonoBehaviour owner, string name) =>
			routines.RemoveAll(r => r.owner == owner && r.name == name);

		internal static void Schedule(MonoBehaviour owner, string method, float delay) => invokes.Add((owner, method, Time.time + delay));

		internal static void Cancel(MonoBehaviour owner) => invokes.RemoveAll(i => i.owner == owner);
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public sealed class Coroutine : YieldInstruction { }

	public class AsyncOperation : YieldInstruction {
		internal int scene;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>Simulated: advances with each frame the host steps, never with the wall clock.</summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; }
		internal Scene(string name) => this.name = name;
	}

	public enum LoadSceneMode { Single }

	public static class SceneManager {
		internal static Scene active;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		internal static void Loaded() => sceneLoaded?.Invoke(active, LoadSceneMode.Single);

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex) => Host.Load(sceneBuildIndex);
		public static void LoadScene(string sceneName) => Host.Load(Host.SceneIndex(sceneName));
		public static AsyncOperation LoadSceneAsync(string sceneName) => Host.LoadAsync(Host.SceneIndex(sceneName));
	}
}
