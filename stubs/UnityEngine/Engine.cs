// Stand-in for the Unity engine: the frame loop that the host runs, messages, time, input, screen and camera.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Runs frames for the host, as Unity's player loop does.</summary>
	public static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<KeyValuePair<float, Object>> destroyQueue = new List<KeyValuePair<float, Object>>();
		internal static List<Invocation> invokes = new List<Invocation>();
		static List<KeyValuePair<int, Coroutine>> nextFrame = new List<KeyValuePair<int, Coroutine>>();
		static List<Coroutine> endOfFrame = new List<Coroutine>();
		static Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();
		internal static bool loading;
		internal static int frame;

		internal class Invocation { public MonoBehaviour target; public string method; public float due, rate; }

		/// <summary>Builds a scene: objects made inside get Awake only once all of them exist, as after a scene load.</summary>
		public static void Load(Action build) {
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) Awaken(g);
		}

		public static void Run(float seconds) { for (int i = 0; i < Math.Round(seconds * 60); i++) Step(); }

		public static void Step() {
			frame++;
			// Every frame lasts exactly 1/60 s of game time scaled by timeScale, unlike Unity,
			// whose deltaTime follows the real frame time.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Input.Tick();
			foreach (MonoBehaviour b in Running(false)) { b.started = true; Send(b, "Start", null); }
			Physics2D.Step();
			Input.SendMouseMessages();
			foreach (MonoBehaviour b in Running(true)) Send(b, "Update", null);
			foreach (Invocation i in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList()) {
				if (i.rate >= 0) i.due += Math.Max(i.rate, Time.deltaTime); else invokes.Remove(i);
				if (i.target.destroyed) invokes.Remove(i); else Send(i.target, i.method, null);
			}
			List<KeyValuePair<int, Coroutine>> due = nextFrame.Where(c => c.Key < frame).ToList();
			nextFrame.RemoveAll(due.Contains);
			foreach (KeyValuePair<int, Coroutine> c in due) Resume(c.Value);
			Animator.Fire();
			foreach (MonoBehaviour b in Running(true)) Send(b, "LateUpdate", null);
			Coroutine[] ends = endOfFrame.ToArray();
			endOfFrame.Clear();
			foreach (Coroutine c in ends) Resume(c);
			List<KeyValuePair<float, Object>> gone;
			while ((gone = destroyQueue.Where(d => d.Key <= Time.time).ToList()).Count > 0) {
				destroyQueue.RemoveAll(gone.Contains);
				foreach (KeyValuePair<float, Object> d in gone) DestroyNow(d.Value);
			}
		}

		/// <summary>Drops every object and the stand-in's static state.</summary>
		public static void Reset() {
			foreach (GameObject g in objects) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); invokes.Clear(); nextFrame.Clear(); endOfFrame.Clear();
			loading = false;
			Time.time = Time.deltaTime = 0; Time.timeScale = 1;
			Screen.SetResolution(1280, 720, true);
			Input.Reset();
			Physics2D.Reset();
			Animator.Reset();
			NotificationServices.Reset();
		}

		/// <summary>The components of every active object, as a list taken now.</summary>
		internal static List<T> Active<T>() where T : Component {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();
		}

		static IEnumerable<MonoBehaviour> Running(bool started) {
			return Active<MonoBehaviour>()
				.Where(b => b.enabled && b.awoken && b.started == started).ToList().Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
		}

		internal static void Awaken(GameObject g) {
			foreach (Component c in g.components.ToArray()) Awaken(c);
			foreach (Transform t in g.transform.children.ToArray()) if (t.gameObject.activeInHierarchy) Awaken(t.gameObject);
		}

		internal static void Awaken(Component c) {
			if (!c.awoken) { c.awoken = true; Send(c, "Awake", null); }
			Behaviour b = c as Behaviour;
			if (b != null && b.enabled && !c.destroyed) Send(c, "OnEnable", null);
		}

		/// <summary>Calls a message the way Unity finds it: the script's own class first, then its bases, private ones included.</summary>
		internal static object Send(Component c, string name, object arg) {
			if (!(c is MonoBehaviour)) return null;
			Tuple<Type, string> key = Tuple.Create(c.GetType(), name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = c.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
				methods[key] = m;
			}
			if (m == null) return null;
			// Exceptions from the message escape as they are, so a failing script stops the frame
			// loop, where Unity would log the error and go on.
			return m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new object[] { arg } : null, null);
		}

		internal static void Resume(Coroutine co) {
			if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy || !co.routine.MoveNext()) return;
			// Any other yielded value, WaitForSeconds included, resumes on the next frame, unlike
			// Unity, which waits out the time or the nested coroutine.
			if (co.routine.Current is WaitForEndOfFrame) endOfFrame.Add(co);
			else nextFrame.Add(new KeyValuePair<int, Coroutine>(frame, co));
		}

		static void DestroyNow(Object o) {
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			Component c = o as Component;
			if (g != null) {
				foreach (Component k in g.components.ToArray()) DestroyNow(k);
				foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
				g.transform.parent = null;
				objects.Remove(g);
			} else if (c != null) {
				if (c.awoken) Send(c, "OnDestroy", null);
				c.gameObject.components.Remove(c);
			}
			o.destroyed = true;
		}

		internal static GameObject Clone(GameObject original) {
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			bool wasLoading = loading;
			loading = true;
			GameObject copy = CloneTree(original, null, map);
			copy.transform.position = original.transform.position;
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			loading = wasLoading;
			// The clone is always made active, unlike Unity's Instantiate, which keeps the
			// original's inactive state.
			copy.active = true;
			if (!loading) Awaken(copy);
			return copy;
		}

		static GameObject CloneTree(GameObject o, Transform parent, Dictionary<Object, Object> map) {
			GameObject g = new GameObject(o.name) { tag = o.tag, active = o.active };
			map[o] = g;
			map[o.transform] = g.transform;
			g.transform.parent = parent;
			g.transform.localPosition = o.transform.localPosition;
			g.transform.localScale = o.transform.localScale;
			g.transform.eulerAngles = o.transform.eulerAngles;
			foreach (Component c in o.components) if (!(c is Transform)) map[c] = g.AddComponent(c.GetType());
			foreach (Transform t in o.transform.children) CloneTree(t.gameObject, g.transform, map);
			return g;
		}

		/// <summary>Copies what Unity serializes (public and [SerializeField] fields), pointing references into the copied hierarchy at the copy.</summary>
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> map) {
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
						f.SetValue(to, CloneValue(f.GetValue(from), map));
		}

		static object CloneValue(object v, Dictionary<Object, Object> map) {
			Object o = v as Object;
			Object copy;
			if (o != null && map.TryGetValue(o, out copy)) return copy;
			Array a = v as Array;
			if (a != null) {
				Array n = (Array)a.Clone();
				for (int i = 0; i < n.Length; i++) n.SetValue(CloneValue(a.GetValue(i), map), i);
				return n;
			}
			// Dictionaries get a shallow copy here, though Unity does not serialize them at all.
			IDictionary d = v as IDictionary;
			if (d != null) {
				IDictionary n = (IDictionary)Activator.CreateInstance(v.GetType());
				foreach (DictionaryEntry e in d) n[e.Key] = e.Value;
				return n;
			}
			// Any other value, a List included, is shared with the original, whereas Unity gives
			// the clone its own copy of a serialized list.
			return v;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale = 1;
		public static float fixedDeltaTime = 0.02f;
	}

	public static class Screen {
		public static int width { get; private set; }
		public static int height { get; private set; }
		static Screen() { SetResolution(1280, 720, true); }
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public static class Application {
		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public enum KeyCode { None, Escape }

	/// <summary>The host sets the mouse and keys; each frame turns them into presses and releases.</summary>
	public static class Input {
		public static Vector3 mousePosition { get; set; }
		static bool hostMouse, mouse, mouseBefore;
		static HashSet<KeyCode> hostKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), keysBefore = new HashSet<KeyCode>();
		static GameObject pressed;

		public static void SetMouse(Vector3 screenPosition, bool held) { mousePosition = screenPosition; hostMouse = held; }
		public static void SetKey(KeyCode key, bool held) { if (held) hostKeys.Add(key); else hostKeys.Remove(key); }

		/// <summary>
		/// Only button 0 is tracked; other buttons always read false, unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouse && !mouseBefore; }
		public static bool GetMouseButton(int button) { return button == 0 && mouse; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && !mouse && mouseBefore; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !keysBefore.Contains(key); }

		internal static void Tick() {
			mouseBefore = mouse;
			mouse = hostMouse;
			keysBefore = keys;
			keys = new HashSet<KeyCode>(hostKeys);
		}

		internal static void Reset() {
			mousePosition = Vector3.zero;
			hostMouse = mouse = mouseBefore = false;
			hostKeys.Clear(); keys.Clear(); keysBefore.Clear();
			pressed = null;
		}

		/// <summary>OnMouseDown, OnMouseDrag, OnMouseUp and OnMouseUpAsButton to the object whose collider holds the pointer.</summary>
		internal static void SendMouseMessages() {
			Camera cam = Camera.main;
			if (cam == null) return;
			Vector2 point = cam.ScreenToWorldPoint(mousePosition);
			// Picks the overlapping collider with the lowest z; OnMouseEnter, OnMouseOver and
			// OnMouseExit are never sent, unlike Unity.
			Collider2D hit = Physics2D.Colliders().Where(c => c.OverlapPoint(point))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			GameObject over = hit != null ? hit.gameObject : null;
			if (GetMouseButtonDown(0)) {
				pressed = over;
				if (over != null) over.SendMessage("OnMouseDown");
			} else if (mouse && pressed != null) pressed.SendMessage("OnMouseDrag");
			if (GetMouseButtonUp(0) && pressed != null) {
				GameObject up = pressed;
				pressed = null;
				up.SendMessage("OnMouseUp");
				if (up == over) up.SendMessage("OnMouseUpAsButton");
			}
		}
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public Color backgroundColor;

		public static Camera main {
			get { return Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
		}

		float unit { get { return 2 * orthographicSize / Screen.height; } }

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / unit + Screen.width / 2f, (p.y - c.y) / unit + Screen.height / 2f, p.z - c.z);
		}

		public Ray ScreenPointToRay(Vector3 p) {
			// The ray always points along +z and ignores the camera's rotation, unlike Unity.
			return new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
		}
	}
}
