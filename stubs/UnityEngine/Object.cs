// Stand-in for the Unity engine: objects, game objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public class Object {
		internal bool destroyed;
		string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Gone(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) ? Gone(b) : !Gone(b) && ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) {
			if (!Gone(obj)) Engine.destroyQueue.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
		}

		/// <summary>
		/// Any Object that is neither a Component nor a GameObject fails the GameObject cast here,
		/// while Unity's Instantiate clones such objects too.
		/// </summary>
		public static Object Instantiate(Object original) {
			Component c = original as Component;
			GameObject go = Engine.Clone(c != null ? c.gameObject : (GameObject)original);
			return c != null ? go.GetComponent(c.GetType()) : go;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		/// <summary>
		/// Only components are searched, so asking for GameObject finds nothing in this stub,
		/// unlike Unity, which returns the active game objects.
		/// </summary>
		static IEnumerable<Object> FindObjectsOfType(Type type) {
			return Engine.Active<Component>().Where(c => type.IsInstanceOfType(c));
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		/// <summary>
		/// Any string is accepted as a tag here, while Unity throws when a tag is set that is not
		/// defined.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") {}
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			active = value;
			// Deactivating sends nothing in this stub, while Unity calls OnDisable on the object's
			// enabled behaviours.
			if (!was && activeInHierarchy && !Engine.loading) Engine.Awaken(this);
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading && activeInHierarchy) Engine.Awaken(c);
			return c;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null); }
		public void SendMessage(string methodName, object value) {
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed) Engine.Send(c, methodName, value);
		}

		/// <summary>
		/// Matches the whole name only, while Unity also accepts a slash-separated path through
		/// parents.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		internal bool awoken, started;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
		public Collider2D collider2D { get { return gameObject.collider2D; } }
	}

	public class Behaviour : Component {
		[SerializeField] bool _enabled = true;
		public bool enabled {
			get { return _enabled; }
			set {
				bool was = _enabled;
				_enabled = value;
				if (!was && value && awoken && gameObject.activeInHierarchy) Engine.Send(this, "OnEnable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, -1); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) {
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time, rate = repeatRate });
		}
		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine((IEnumerator)Engine.Send(this, methodName, null));
		}
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine { owner = this, routine = routine };
			Engine.Resume(co);
			return co;
		}
	}

	public class Coroutine {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
	}

	public class YieldInstruction {}
	public class WaitForEndOfFrame : YieldInstruction {}

	public class Transform : Component {
		Vector3 _localPosition, _euler;
		Vector3 _localScale = Vector3.one;
		Transform _parent;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
		public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
		public Vector3 lossyScale { get { return _parent == null ? _localScale : Mul(_parent.lossyScale, _localScale); } }
		public Vector3 position {
			// Parent rotation plays no part either way, while Unity rotates the local offset by
			// it.
			get { return _parent == null ? _localPosition : _parent.position + Mul(_parent.lossyScale, _localPosition); }
			set { _localPosition = _parent == null ? value : Div(value - _parent.position, _parent.lossyScale); }
		}
		public Vector3 eulerAngles {
			get { return new Vector3(Wrap(_euler.x), Wrap(_euler.y), Wrap(_euler.z)); }
			set { _euler = value; }
		}
		public Transform parent {
			get { return _parent; }
			set {
				Vector3 world = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				// Only world position is kept on reparenting, while Unity also keeps world
				// rotation and scale.
				position = world;
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public void DetachChildren() { foreach (Transform t in children.ToArray()) t.parent = null; }

		static float Wrap(float a) { a %= 360; return a < 0 ? a + 360 : a; }
		static Vector3 Mul(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
		static float Div(float a, float b) { return b == 0 ? a : a / b; }
		static Vector3 Div(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }
	}
}
