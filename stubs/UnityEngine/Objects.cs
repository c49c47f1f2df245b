// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Transform,
// Behaviour, MonoBehaviour): objects, components, activation and the messages the engine sends.
// Nothing is drawn; the frame loop, scenes and timers live in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		public HideFlags hideFlags { get; set; }

		static bool Gone(Object o) => (object)o == null || o.destroyed;
		public static implicit operator bool(Object o) => !Gone(o);
		public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => other is Object o ? this == o : other == null && Gone(this);
		public override int GetHashCode() => base.GetHashCode();
		/// <summary>
		/// Gives the bare name; Unity's ToString also appends the type in parentheses.
		/// </summary>
		public override string ToString() => name;

		public static void DestroyImmediate(Object obj) {
			if (obj is GameObject go) go.Destroy();
			else if (obj is Component c && c) c.Remove();
		}

		public static void DontDestroyOnLoad(Object obj) {
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			go.transform.root.gameObject.kept = true;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform { get; }

		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = new RectTransform { gameObject = this };
			components.Add(transform);
			Host.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (Host.filling) return;
			if (!was && activeInHierarchy) Host.Activate(this);
			else if (was && !activeInHierarchy) Host.Deactivate(this);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public Component AddComponent(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Host.filling && activeInHierarchy) c.Wake();
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>() {
			var found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found) {
			if (!activeInHierarchy) return;
			found.AddRange(components.OfType<T>());
			foreach (Transform child in transform.children) child.gameObject.Collect(found);
		}

		public void SendMessage(string methodName, object value = null) {
			if (Host.Send(this, methodName, value) == 0) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		public void BroadcastMessage(string methodName, object value = null) {
			int count = Host.Tree(this).Where(g => g.activeInHierarchy).ToList().Sum(g => Host.Send(g, methodName, value));
			if (count == 0) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}

		/// <summary>The earliest created active object of that name, so a surviving object comes first.</summary>
		public static GameObject Find(string name) => Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal void Destroy() {
			if (destroyed) return;
			foreach (GameObject go in Host.Tree(this).Reverse()) {
				foreach (Component c in go.components.ToList()) c.Remove();
				go.destroyed = true;
				Host.objects.Remove(go);
			}
			transform.SetParent(null);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		internal bool awake, live, started;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);

		internal virtual bool isOn => true;

		/// <summary>First activation: Awake once, then OnEnable when enabled.</summary>
		internal void Wake() {
			if (destroyed) return;
			if (!awake) {
				awake = true;
				Host.Call(this, "Awake");
			}
			if (!destroyed && isOn && !live && gameObject.activeInHierarchy) TurnOn();
		}

		internal void TurnOn() {
			live = true;
			Host.Call(this, "OnEnable");
			if (!started) Host.starting.Add(this);
		}

		internal void TurnOff() {
			if (!live) return;
			live = false;
			Host.Call(this, "OnDisable");
		}

		internal void Remove() {
			TurnOff();
			if (awake) Host.Call(this, "OnDestroy");
			destroyed = true;
			gameObject.components.Remove(this);
			Host.Forget(this);
		}
	}

	public class Behaviour : Component {
		bool on = true;
		internal override bool isOn => on;
		public bool isActiveAndEnabled => on && gameObject.activeInHierarchy;

		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (!awake || !gameObject.activeInHierarchy || Host.filling) return;
				if (value) TurnOn(); else TurnOff();
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public static void print(object message) => Debug.Log(message);

		public Coroutine StartCoroutine(IEnumerator routine) => Host.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName) =>
			Host.StartRoutine(this, (IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null), methodName);
		public void StopCoroutine(string methodName) => Host.StopRoutines(this, methodName);
		public void Invoke(string methodName, float time) => Host.Schedule(this, methodName, time);
		public void CancelInvoke() => Host.Cancel(this);
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;
		public Transform root => parent == null ? this : parent.root;

		/// <summary>Positions add up along the parents; rotation and scale don't move children.</summary>
		public Vector3 position {
			// Unlike Unity, which transforms localPosition by the parent's rotation and scale,
			// this only adds the parent's position.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}

		/// <summary>
		/// localPosition is kept, so the world position shifts to follow the new parent; Unity's
		/// SetParent keeps the world position by default and changes the local one instead.
		/// </summary>
		public void SetParent(Transform newParent) {
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
		}

		/// <summary>
		/// Only a direct child with exactly that name matches; Unity's Transform.Find also follows
		/// a slash-separated path.
		/// </summary>
		public Transform FindChild(string name) => children.FirstOrDefault(t => t.name == name);

		public void LookAt(Vector3 worldPosition, Vector3 worldUp) => rotation = Quaternion.LookRotation(worldPosition - position, worldUp);
	}

	/// <summary>Every object carries one, so UI lookups work; nothing is laid out.</summary>
	public class RectTransform : Transform {
		public Vector2 sizeDelta { get; set; }
	}
}
