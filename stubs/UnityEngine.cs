// Stand-in for the Unity engine (UnityEngine, .UI, .Events): only the members that the scripts call, run in
// plain .NET, without rendering, physics or audio. "Stand-in's own" marks the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b) => !a ? !b : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null || o.destroyed);

		internal GameObject Go => this as GameObject ?? ((Component)this).gameObject;

		/// <summary>
		/// Unlike Unity, which gives the copy its original's active state, this stub always
		/// activates the copy, so an inactive prefab yields an active clone.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			GameObject copy = Copy(original.Go, map);
			foreach (Object o in map.Values) Remap(o, map);
			copy.transform.parent = null;
			copy.active = false;
			copy.SetActive(true);
			return (T)map[original];
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Instantiate(original);
			copy.Go.transform.position = position;
			copy.Go.transform.rotation = rotation;
			return copy;
		}

		static GameObject Copy(GameObject g, Dictionary<Object, Object> map) {
			var copy = (GameObject)g.MemberwiseClone();
			map[g] = copy;
			copy.components = g.components.Select(c => {
				var n = (Component)c.MemberwiseClone();
				if (n is MonoBehaviour m) m.awoken = m.started = false;
				return (Component)(map[c] = n);
			}).ToList();
			copy.transform.children = g.transform.children.Select(t => Copy(t.gameObject, map).transform).ToList();
			Engine.objects.Add(copy);
			return copy;
		}

		// Points references into the original at their copies; UnityEvent fields get a fresh event.
		internal static void Remap(Object o, Dictionary<Object, Object> map) {
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.FieldType == typeof(UnityEvent)) f.SetValue(o, new UnityEvent());
					else if (f.GetValue(o) is Object r && map.TryGetValue(r, out Object n)) f.SetValue(o, n);
		}

		/// <summary>
		/// Only GameObjects can be destroyed here: passing a component throws InvalidCastException,
		/// whereas Unity removes just that component.
		/// </summary>
		public static void Destroy(Object o) => Engine.doomed.Add((GameObject)o);

		public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

		public static T[] FindObjectsOfType<T>() where T : Object =>
			Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public GameObject(string name) {
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (!transform.parent || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			if (active == value) return;
			if (!value && activeInHierarchy) Engine.Activate(this, false);
			active = value;
			if (value && activeInHierarchy) Engine.Activate(this, true);
		}

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			Remap(c, new Dictionary<Object, Object>());
			if (c is MonoBehaviour m && activeInHierarchy) Engine.Wake(m);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);

		/// <summary>
		/// Unlike Unity, whose default SendMessage logs an error when no script has the method,
		/// this stub ignores that case silently.
		/// </summary>
		public void SendMessage(string methodName, object value) {
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList()) Engine.Send(m, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : class => GetComponentsInChildren<T>().FirstOrDefault();
		public T[] GetComponentsInChildren<T>() where T : class => transform.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? transform.parent?.GetComponentInParent<T>();
	}

	public class Transform : Component {
		internal List<Transform> children = new List<Transform>();
		Vector3 local;
		public Quaternion rotation = new Quaternion(Vector3.forward);

		public Transform parent { get; internal set; }
		public Transform root => parent ? parent.root : this;
		/// <summary>
		/// Position is the parent's position plus an offset; unlike Unity, parent rotation and
		/// scale are ignored, and rotation is not inherited from the parent.
		/// </summary>
		public Vector3 position {
			get => parent ? parent.position + local : local;
			set => local = parent ? value - parent.position : value;
		}
		public Vector3 forward { get => rotation.forward; set => rotation = new Quaternion(value); }

		public void SetParent(Transform p) {
			Vector3 world = position;
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
			position = world;
		}

		public void LookAt(Vector3 point) {
			Vector3 d = point - position;
			forward = d * (1 / d.magnitude);
		}

		internal IEnumerable<GameObject> Tree() => children.SelectMany(c => c.Tree()).Prepend(gameObject);
	}

	public class Behaviour : Component {
		bool on = true;
		public bool enabled {
			get => on;
			set {
				if (on == value) return;
				on = value;
				if (this is MonoBehaviour m && m.awoken && gameObject.activeInHierarchy) Engine.Send(m, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>
		/// Each yield here waits exactly one frame whatever it returns, so WaitForSeconds does not
		/// wait its time as in Unity, and routines keep running after their object is destroyed.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext()) Engine.routines.Add(routine);
		}
	}

	// The stand-in's own: runs frames, presses the mouse and empties the scene for tests.
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<IEnumerator> routines = new List<IEnumerator>();
		internal static List<GameObject> doomed = new List<GameObject>();

		public static void Frame(float deltaTime) {
			var scripts = objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour m in scripts)
				if (!m.started && Runs(m)) { m.started = true; Send(m, "Start"); }
			foreach (MonoBehaviour m in scripts)
				if (m.started && Runs(m)) Send(m, "Update");
			foreach (IEnumerator r in routines.ToList())
				if (!r.MoveNext()) routines.Remove(r);
			foreach (GameObject g in doomed.ToList()) Kill(g);
			doomed.Clear();
			Input.down.Clear();
			Time.time += deltaTime * Time.timeScale;
		}

		public static void Clear() {
			foreach (GameObject g in objects.Where(g => !g.transform.parent).ToList()) Kill(g);
			routines.Clear();
			doomed.Clear();
			Time.time = 0;
			Time.timeScale = 1;
		}

		public static void Click(int button) => Input.down.Add(button);

		static bool Runs(MonoBehaviour m) => m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;

		static void Kill(GameObject g) {
			if (g.destroyed) return;
			if (g.activeInHierarchy) Activate(g, false);
			g.transform.SetParent(null);
			foreach (GameObject d in g.transform.Tree().ToList()) {
				objects.Remove(d);
				d.destroyed = true;
				d.components.ForEach(c => c.destroyed = true);
			}
		}

		internal static void Activate(GameObject g, bool on) {
			if (!g.active) return;
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
				if (on) Wake(m);
				else if (m.enabled) Send(m, "OnDisable");
			foreach (Transform c in g.transform.children.ToList()) Activate(c.gameObject, on);
		}

		internal static void Wake(MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				Send(m, "Awake");
			}
			if (m.enabled) Send(m, "OnEnable");
		}

		internal static void Send(MonoBehaviour m, string method, params object[] args) =>
			m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				?.Invoke(m, BindingFlags.DoNotWrapExceptions, null, args, null);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
	}

	// Holds only the direction that the rotation turns forward to.
	public struct Quaternion {
		public Vector3 forward;
		public Quaternion(Vector3 forward) { this.forward = forward; }
	}

	public static class Time {
		public static float time, timeScale = 1;
	}

	public static class Input {
		internal static HashSet<int> down = new HashSet<int>();
		public static bool GetMouseButtonDown(int button) => down.Contains(button);
	}

	/// <summary>
	/// Values live in memory only; unlike Unity, they are not saved between runs.
	/// </summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Resources {
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();

		// The stand-in's own: the host registers a prefab under a path.
		public static void Add(string path, Object prefab) => prefabs[path] = prefab;

		/// <summary>
		/// Unlike Unity, which returns null for a missing resource, an unregistered path reads a
		/// text file under Resources beside the program and throws if that file is absent.
		/// </summary>
		public static Object Load(string path) => prefabs.TryGetValue(path, out Object o) ? o
			: new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")) };
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public class Camera : Behaviour {
		/// <summary>
		/// Unlike Unity, which needs an enabled camera tagged MainCamera, this returns the first
		/// camera on any active object.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();
	}

	public class Rigidbody : Component {
		public Vector3 position => transform.position;
	}

	public class Collider : Component { }
	public class Sprite : Object { }

	public class TextAsset : Object {
		public string text;
	}

	public class AnimationClip : Object {
		public float length;
	}

	public class Animation : Behaviour {
		public AnimationClip clip;
		float end = -1;
		public void Play() => end = Time.time + clip.length;
		public bool isPlaying => Time.time < end;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying { get; private set; }
		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}

	public class Image : Component {
		public Sprite sprite;
	}

	public class Slider : Component {
		public float value, maxValue;
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}
