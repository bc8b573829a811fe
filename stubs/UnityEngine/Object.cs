// A plain stand-in for the Unity engine: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }
		internal virtual bool alive { get { return !destroyed; } }

		public static void Destroy(Object obj) {
			Engine.doomed.Add(obj);
		}

		public static implicit operator bool(Object obj) {
			return (object)obj != null && obj.alive;
		}
	}

	public class GameObject : Object {
		public static List<GameObject> all = new List<GameObject>();	// (host) the objects of the scene
		public List<Component> components = new List<Component>();	// (host)
		public bool active = true;
		public string tag = "Untagged";
		public int layer;
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			all.Add(this);
			transform = AddComponent<Transform>();
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		internal override bool alive { get { return !destroyed && (transform.parent == null || transform.parent.gameObject.alive); } }
		internal bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) {
			active = value;
		}

		public T GetComponent<T>() where T : Component {
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		/// <summary>
		/// Awake waits for the next Engine.Frame here, whereas Unity calls Awake inside
		/// AddComponent when the object is active.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		/// <summary>
		/// A method name that no script defines is skipped silently here, whereas Unity by default
		/// logs an error when nothing receives the message.
		/// </summary>
		public void SendMessage(string method, object value = null) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour) ((MonoBehaviour)c).Call(method, value);
		}

		public static GameObject Find(string name) {
			return all.Find(g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		internal override bool alive { get { return !destroyed && gameObject.alive; } }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, started;
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.Resume(c);
			return c;
		}

		// Calls the named method, public or not; a one-parameter method gets value.
		internal object Call(string method, object value = null) {
			MethodInfo m;
			if (!methods.TryGetValue((GetType(), method), out m))
				methods[(GetType(), method)] = m = GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return null;
			return m.Invoke(this, m.GetParameters().Length == 1 ? new[] { value } : null);
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wake;
	}

	public class HideInInspector : Attribute { }

	public class Transform : Component {
		/// <summary>
		/// A plain field here, so assigning it keeps localPosition and the world position moves.
		/// Unity's parent setter keeps the world position instead.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Vector3 position {
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 localEulerAngles {
			get { return localRotation.eulerAngles; }
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

		/// <summary>
		/// Scale is ignored here, whereas Unity's TransformPoint also applies the transform's
		/// scale.
		/// </summary>
		public Vector3 TransformPoint(Vector3 point) {
			return position + rotation * point;
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}
}
