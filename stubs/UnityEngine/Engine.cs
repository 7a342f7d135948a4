// Stand-in for the UnityEngine game engine: objects, components and the engine's own part that the
// example and tests call (Engine.Frame runs one frame: lifecycle methods found by name, coroutines,
// mouse events from the Input state that the caller sets for that frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		public static void Destroy(Object obj) {
			// Removes the object from the engine's list at once, calls no OnDisable or OnDestroy,
			// and removes nothing when given a component. Unity destroys after the current update
			// and handles components too.
			Engine.objects.Remove(obj as GameObject);
		}

		/// <summary>
		/// Does nothing here; Unity keeps the object through scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object obj) { }
	}

	public class GameObject : Object {
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			c.name = name;
			components.Add(c);
			if(activeInHierarchy) Engine.Enable(c, true);
			return c;
		}

		public T GetComponent<T>() where T : Component {
			return (T)components.Find(c => c is T);
		}

		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) Engine.Enable(this, value);
		}

		/// <summary>
		/// A method that no component has is skipped silently, whereas Unity's SendMessage logs an
		/// error when nothing receives it.
		/// </summary>
		public void SendMessage(string method) {
			foreach(Component c in components.ToArray()) Engine.Call(c, method);
		}

		public static GameObject Find(string name) {
			return Engine.objects.Find(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class MonoBehaviour : Component {
		/// <summary>
		/// Unity returns a Coroutine handle; this stub returns nothing.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) {
			Engine.Run(routine);
		}
	}

	public class Transform : Component {
		Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent {
			get { return _parent; }
			// Keeps localPosition, so the world position moves with the new parent; Unity's parent
			// setter keeps the world position instead.
			set {
				if(_parent != null) _parent.children.Remove(this);
				_parent = value;
				if(value != null) value.children.Add(this);
			}
		}

		Vector3 lossyScale {
			get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Vector3 position {
			get { return _parent == null ? localPosition : _parent.position + Vector3.Scale(_parent.lossyScale, localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 d = point - position, s = lossyScale;
			return new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static Vector3 mousePosition;
		// The object under the pointer: the stand-in has no colliders, so the caller names it.
		public static GameObject over;
		public static bool down, held, up;
		public static KeyCode? keyUp;

		/// <summary>
		/// The button number is ignored here, unlike Unity, which reads each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKeyUp(KeyCode key) { return keyUp == key; }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine {
		class Routine {
			public IEnumerator it;
			public int frame;
			public float until;
			public WWW www;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		static List<Routine> routines = new List<Routine>();
		static HashSet<Component> awoken = new HashSet<Component>();
		static HashSet<Component> started = new HashSet<Component>();
		static List<Action> posted = new List<Action>();
		static GameObject lastOver, pressed;
		static int frame;

		// A native plug-in's answer, delivered at the start of the next frame.
		public static void Post(Action message) {
			posted.Add(message);
		}

		public static void Frame(float deltaTime = 1f / 60) {
			frame++;
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<Action> messages = posted;
			posted = new List<Action>();
			foreach(Action m in messages) m();

			GameObject over = Input.over;
			if(over != lastOver) {
				if(lastOver != null) lastOver.SendMessage("OnMouseExit");
				if(over != null) over.SendMessage("OnMouseEnter");
				lastOver = over;
			}
			if(Input.down && over != null) {
				pressed = over;
				over.SendMessage("OnMouseDown");
			}
			if(Input.up && pressed != null) {
				if(pressed == over) pressed.SendMessage("OnMouseUpAsButton");
				pressed = null;
			}

			foreach(Component c in Live()) if(started.Add(c)) Call(c, "Start");
			foreach(Component c in Live()) Call(c, "Update");
			foreach(Routine r in routines.ToArray()) {
				if(r.frame < frame && Time.time >= r.until && (r.www == null || r.www.isDone) && !Step(r)) routines.Remove(r);
			}
			foreach(Component c in Live()) Call(c, "LateUpdate");

			Input.down = Input.held = Input.up = false;
			Input.keyUp = null;
		}

		// A person's tap on an object: pressed in one frame, released in the next.
		public static void Tap(GameObject target) {
			Input.over = target;
			Input.down = Input.held = true;
			Frame();
			Input.up = true;
			Frame();
			Input.over = null;
		}

		static List<Component> Live() {
			List<Component> live = new List<Component>();
			foreach(GameObject g in objects.ToArray()) if(g.activeInHierarchy) live.AddRange(g.components.FindAll(c => c is MonoBehaviour));
			return live;
		}

		internal static void Enable(Component c, bool on) {
			if(on && awoken.Add(c)) Call(c, "Awake");
			Call(c, on ? "OnEnable" : "OnDisable");
		}

		internal static void Enable(GameObject g, bool on) {
			foreach(Component c in g.components.ToArray()) Enable(c, on);
			foreach(Transform t in g.transform.children.ToArray()) if(t.gameObject.activeSelf) Enable(t.gameObject, on);
		}

		// Calls a method by name, private ones included; like the engine, an exception is logged and
		// the frame goes on.
		internal static void Call(Component c, string method) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if(m == null) return;
			try {
				IEnumerator routine = m.Invoke(c, null) as IEnumerator;
				if(routine != null) Run(routine);
			}
			catch(TargetInvocationException e) {
				Debug.LogError(e.InnerException);
			}
		}

		internal static void Run(IEnumerator it) {
			Routine r = new Routine();
			r.it = it;
			if(Step(r)) routines.Add(r);
		}

		// Runs a coroutine to its next yield; false once it has ended.
		static bool Step(Routine r) {
			try {
				if(!r.it.MoveNext()) return false;
			}
			catch(Exception e) {
				Debug.LogError(e);
				return false;
			}
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait == null ? 0 : Time.time + wait.seconds;
			r.www = r.it.Current as WWW;
			return true;
		}
	}
}
