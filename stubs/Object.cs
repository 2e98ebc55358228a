// Stands in for the Unity engine: objects, components and the frame loop, plainly, for BRIX's scripts and its example.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		// a destroyed object compares equal to null, as Unity's does
		public static bool operator == (Object a, Object b) {
			return ReferenceEquals(Live(a), Live(b));
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		static Object Live (Object o) {
			return ReferenceEquals(o, null) || o.destroyed ? null : o;
		}
		public override bool Equals (object o) {
			return o is Object other && this == other;
		}
		public override int GetHashCode () {
			return base.GetHashCode();
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			GameObject source = original as GameObject ?? (original as Component).gameObject;
			GameObject copy = Clone(source);
			copy.transform.position = position;
			copy.transform.eulerAngles = rotation.eulerAngles;
			return original is GameObject ? copy as T : copy.GetComponent<T>();
		}
		static GameObject Clone (GameObject source) {
			GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				Component k = (Component)Activator.CreateInstance(c.GetType());
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
					object value = f.GetValue(c);
					f.SetValue(k, value is Array array ? array.Clone() : value);
				}
				k.gameObject = copy;
				copy.components.Add(k);
			}
			foreach (Transform child in source.transform.children) {
				Transform t = Clone(child.gameObject).transform;
				t.parent = copy.transform;
				t.local = child.local;
			}
			return copy;
		}

		// takes effect at the end of the frame
		public static void Destroy (Object obj) {
			// Only a GameObject is destroyed here; a component passed in is ignored, unlike Unity,
			// which removes that component.
			if (obj is GameObject g) Engine.doomed.Add(g);
		}

		public static T[] FindObjectsOfType<T> () where T : class {
			return Engine.scene.SelectMany(g => g.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		// joins the running scene
		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.scene.Add(this);
		}
		/// <summary>
		/// Calls neither Awake nor OnEnable, unlike Unity, which runs Awake as the component is
		/// added. Here a script's first callback is Start, in the next Engine.Frame.
		/// </summary>
		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : class {
			return components.OfType<T>().FirstOrDefault();
		}
		public T GetComponentInChildren<T> () where T : class {
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
		public static GameObject Find (string name) {
			return Engine.scene.FirstOrDefault(g => g.name == name);
		}
		public static GameObject FindGameObjectWithTag (string tag) {
			return FindGameObjectsWithTag(tag).FirstOrDefault();
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			return Engine.scene.Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : class {
			return gameObject.GetComponent<T>();
		}
		public T GetComponentInChildren<T> () where T : class {
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Transform : Component {
		internal Vector3 local;
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 eulerAngles;
		public Vector3 localEulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);

		// a child keeps its offset and moves with its parent
		public Vector3 position {
			// Only the parent's position is inherited; its rotation and scale are ignored, unlike
			// Unity's world position.
			get { return up == null ? local : up.position + local; }
			set { local = up == null ? value : value - up.position; }
		}
		public Transform parent {
			get { return up; }
			set {
				Vector3 at = position;
				up?.children.Remove(this);
				up = value;
				up?.children.Add(this);
				position = at;
			}
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
	}

	// The host's side of the engine: the running scene, prefabs and the frame.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> doomed = new List<GameObject>();

		public static void Reset () {
			scene.Clear();
			doomed.Clear();
			Physics.touching.Clear();
			Time.time = 0f;
			Input.touches = new Touch[0];
		}

		// keeps an object and its children out of the running scene: their scripts run only in clones
		public static GameObject Prefab (GameObject g) {
			scene.Remove(g);
			foreach (Transform child in g.transform.children) Prefab(child.gameObject);
			return g;
		}

		public static void Frame (float seconds) {
			Time.deltaTime = seconds;
			Time.time += seconds;
			MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
			foreach (MonoBehaviour b in live) {
				if (!b.started) {
					b.started = true;
					Call(b, "Start");
				}
			}
			// FixedUpdate and Update are called whether or not a behaviour is enabled, unlike
			// Unity, which skips disabled behaviours.
			foreach (MonoBehaviour b in live) Call(b, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in live) Call(b, "Update");
			foreach (GameObject g in doomed.ToArray()) Remove(g);
			doomed.Clear();
		}

		static void Remove (GameObject g) {
			g.destroyed = true;
			scene.Remove(g);
			foreach (Transform child in g.transform.children) Remove(child.gameObject);
		}

		// the scripts' own callbacks, found by name; an exception is written out and the frame goes on
		internal static void Call (MonoBehaviour b, string callback, params object[] args) {
			MethodInfo m = b.GetType().GetMethod(callback, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke(b, args);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}
	}
}
