// Stand-in for the Unity engine: renderers, text, sprites, textures, resources, animator clips, sound and the device's
// local notifications. No pixels are drawn and no sound is heard; sizes, timings and states are kept as Unity keeps them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component {
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingLayerID, sortingOrder;
		Material _material;
		public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
		public virtual Bounds bounds { get { return Scaled(Vector3.zero, Vector3.zero); } }

		protected Bounds Scaled(Vector3 offset, Vector3 size) {
			Vector3 s = transform.lossyScale;
			return new Bounds(transform.position + new Vector3(offset.x * s.x, offset.y * s.y, 0),
				new Vector3(Mathf.Abs(size.x * s.x), Mathf.Abs(size.y * s.y), Mathf.Abs(size.z * s.z)));
		}
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
		public override Bounds bounds { get { return sprite == null ? base.bounds : Scaled(sprite.bounds.center, sprite.bounds.size); } }
	}

	/// <summary>Bounds of its TextMesh: the longest line by the lines, in characterSize units; 1 x 1 without one.</summary>
	public class MeshRenderer : Renderer {
		public override Bounds bounds {
			get {
				TextMesh t = GetComponent<TextMesh>();
				if (t == null) return Scaled(Vector3.zero, Vector3.one);
				string[] lines = (t.text ?? "").Split('\n');
				return Scaled(Vector3.zero, new Vector3(lines.Max(l => l.Length) * t.characterSize, lines.Length * t.characterSize, 0));
			}
		}
	}

	public class TextMesh : Component {
		public string text = "";
		public float characterSize = 1;
	}

	public class Material : Object {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public void SetTexture(string propertyName, Texture texture) { textures[propertyName] = texture; }
	}

	public class Texture : Object {
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Nothing is rendered here, so there are no screen pixels to read.</summary>
		public void ReadPixels(Rect source, int destX, int destY) {}
		public void Apply() {}
	}

	/// <summary>A rectangle of a texture, 100 pixels a unit.</summary>
	public class Sprite : Object {
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		Vector2 pivot;

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }

		public Bounds bounds {
			get {
				Vector3 size = new Vector3(rect.width / 100f, rect.height / 100f, 0);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0), size);
			}
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	/// <summary>Loads from the Resources folder beside the program: .txt as a TextAsset, .png as a Texture2D of its header's size.</summary>
	public static class Resources {
		public static Object Load(string path) {
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (File.Exists(file + ".txt")) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file + ".txt") };
			if (!File.Exists(file + ".png")) return null;
			byte[] h = File.ReadAllBytes(file + ".png");
			return new Texture2D(BigEndian(h, 16), BigEndian(h, 20)) { name = Path.GetFileName(path) };
		}

		public static T Load<T>(string path) where T : Object { return Load(path) as T; }

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }
	}

	/// <summary>
	/// Stands in for the animation clips a scene holds: per parameter value, a clip of timed events. When SetBool changes
	/// a parameter to that value, each event is sent to the animator's object at its time.
	/// </summary>
	public class Animator : Behaviour {
		[SerializeField] Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		[SerializeField] Dictionary<string, List<KeyValuePair<float, string>>> clips = new Dictionary<string, List<KeyValuePair<float, string>>>();
		static List<KeyValuePair<float, KeyValuePair<Animator, string>>> pending = new List<KeyValuePair<float, KeyValuePair<Animator, string>>>();

		/// <summary>The scene's part: the clip played when parameter turns to value calls functionName at time.</summary>
		public void AddEvent(string parameter, bool value, float time, string functionName) {
			string key = parameter + "=" + value;
			if (!clips.ContainsKey(key)) clips[key] = new List<KeyValuePair<float, string>>();
			clips[key].Add(new KeyValuePair<float, string>(time, functionName));
		}

		public bool GetBool(string name) { bool v; return parameters.TryGetValue(name, out v) && v; }

		public void SetBool(string name, bool value) {
			bool changed = GetBool(name) != value;
			parameters[name] = value;
			List<KeyValuePair<float, string>> clip;
			if (changed && clips.TryGetValue(name + "=" + value, out clip))
				foreach (KeyValuePair<float, string> e in clip)
					pending.Add(new KeyValuePair<float, KeyValuePair<Animator, string>>(Time.time + e.Key, new KeyValuePair<Animator, string>(this, e.Value)));
		}

		internal static void Fire() {
			List<KeyValuePair<float, KeyValuePair<Animator, string>>> due;
			while ((due = pending.Where(p => p.Key <= Time.time).OrderBy(p => p.Key).ToList()).Count > 0) {
				pending.RemoveAll(due.Contains);
				foreach (KeyValuePair<Animator, string> e in due.Select(p => p.Value))
					if (!e.Key.destroyed && e.Key.enabled && e.Key.gameObject.activeInHierarchy) e.Key.gameObject.SendMessage(e.Value);
			}
		}

		internal static void Reset() { pending.Clear(); }
	}

	public class AudioClip : Object {
		public float length;
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float playedAt = float.NegativeInfinity;
		public bool isPlaying { get { return clip != null && Time.time - playedAt < clip.length; } }
		public void Play() { playedAt = Time.time; }
		/// <summary>Nothing in the stand-in pauses a source, so there is nothing to resume.</summary>
		public void UnPause() {}
	}

	public class LocalNotification {
		public DateTime fireDate;
		public string alertBody, alertAction, soundName;
		public bool hasAction;
		public static string defaultSoundName { get { return "default"; } }
	}

	/// <summary>The device's local notifications: a scheduled one is delivered once its fire date has passed.</summary>
	public static class NotificationServices {
		static List<LocalNotification> scheduled = new List<LocalNotification>(), delivered = new List<LocalNotification>();

		public static void ScheduleLocalNotification(LocalNotification notification) { scheduled.Add(notification); }
		public static void CancelAllLocalNotifications() { scheduled.Clear(); }
		public static void ClearLocalNotifications() { delivered.Clear(); }
		public static LocalNotification[] scheduledLocalNotifications { get { Deliver(); return scheduled.ToArray(); } }
		public static LocalNotification[] localNotifications { get { Deliver(); return delivered.ToArray(); } }
		public static int localNotificationCount { get { Deliver(); return delivered.Count; } }

		static void Deliver() {
			List<LocalNotification> due = scheduled.Where(n => n.fireDate <= DateTime.Now).OrderBy(n => n.fireDate).ToList();
			scheduled.RemoveAll(due.Contains);
			delivered.AddRange(due);
		}

		internal static void Reset() { scheduled.Clear(); delivered.Clear(); }
	}
}
