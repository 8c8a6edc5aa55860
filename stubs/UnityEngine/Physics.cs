// Stand-in for the Unity engine: plain 2D physics (bodies, circle and box colliders, contacts, triggers, raycasts).
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class PhysicsMaterial2D : Object {}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
		public float mass = 1;
		public bool isKinematic, fixedAngle;
		internal bool resting;

		public void AddForce(Vector2 force) { if (!isKinematic) velocity += force / mass * Time.fixedDeltaTime; }
		/// <summary>
		/// The position is ignored, so no torque results, while Unity also spins the body when the
		/// point is off its centre of mass.
		/// </summary>
		public void AddForceAtPosition(Vector2 force, Vector2 position) { AddForce(force); }
		internal bool dynamic { get { return !isKinematic; } }
	}

	public class Collision2D {
		public GameObject gameObject { get; internal set; }
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	/// <summary>Each shape is a circle or an axis-aligned box in world space, scaled by the transform.</summary>
	public abstract class Collider2D : Behaviour {
		public bool isTrigger;
		/// <summary>
		/// Never read here, so friction and bounciness play no part, unlike Unity.
		/// </summary>
		public PhysicsMaterial2D sharedMaterial;

		internal abstract bool circle { get; }
		internal abstract Vector2 middle { get; }
		internal abstract Vector2 half { get; }

		internal Rigidbody2D body {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody2D b = t.GetComponent<Rigidbody2D>();
					if (b != null) return b;
				}
				return null;
			}
		}
		internal Vector2 scale { get { Vector3 s = transform.lossyScale; return new Vector2(Mathf.Abs(s.x), Mathf.Abs(s.y)); } }

		Vector2 Nearest(Vector2 p) {
			Vector2 c = middle, h = half;
			return new Vector2(Mathf.Max(c.x - h.x, Mathf.Min(p.x, c.x + h.x)), Mathf.Max(c.y - h.y, Mathf.Min(p.y, c.y + h.y)));
		}

		public bool OverlapPoint(Vector2 p) {
			return circle ? (p - middle).magnitude <= half.x : Nearest(p) == p;
		}

		internal bool Overlaps(Collider2D o) {
			if (circle && o.circle) return (middle - o.middle).magnitude <= half.x + o.half.x;
			if (circle) return (o.Nearest(middle) - middle).magnitude <= half.x;
			if (o.circle) return o.Overlaps(this);
			Vector2 d = middle - o.middle;
			return Mathf.Abs(d.x) <= half.x + o.half.x && Mathf.Abs(d.y) <= half.y + o.half.y;
		}

		/// <summary>Distance along the ray to where it enters the shape, 0 when the origin is inside, -1 when it misses.</summary>
		internal float Cast(Vector2 o, Vector2 d) {
			if (OverlapPoint(o)) return 0;
			if (d == Vector2.zero) return -1;
			Vector2 c = middle, h = half;
			if (circle) {
				Vector2 m = o - c;
				float b = m.x * d.x + m.y * d.y, disc = b * b - (m.x * m.x + m.y * m.y - h.x * h.x);
				return disc < 0 || -b - Mathf.Sqrt(disc) < 0 ? -1 : -b - Mathf.Sqrt(disc);
			}
			float near = 0, far = float.MaxValue;
			float[] os = { o.x, o.y }, ds = { d.x, d.y }, lo = { c.x - h.x, c.y - h.y }, hi = { c.x + h.x, c.y + h.y };
			for (int i = 0; i < 2; i++) {
				if (ds[i] == 0) { if (os[i] < lo[i] || os[i] > hi[i]) return -1; continue; }
				float t1 = (lo[i] - os[i]) / ds[i], t2 = (hi[i] - os[i]) / ds[i];
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			return near <= far ? near : -1;
		}
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		internal override bool circle { get { return true; } }
		internal override Vector2 middle { get { return transform.position; } }
		internal override Vector2 half { get { float r = radius * Mathf.Max(scale.x, scale.y); return new Vector2(r, r); } }
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		public Vector2 center;
		internal override bool circle { get { return false; } }
		internal override Vector2 half { get { return new Vector2(size.x * scale.x / 2, size.y * scale.y / 2); } }
		internal override Vector2 middle { get { Vector3 s = transform.lossyScale; return (Vector2)transform.position + new Vector2(center.x * s.x, center.y * s.y); } }
	}

	/// <summary>Takes the shape of the object's sprite, as a box; 1 x 1 without one.</summary>
	public class PolygonCollider2D : Collider2D {
		internal override bool circle { get { return false; } }
		internal override Vector2 middle { get { return transform.position; } }
		internal override Vector2 half {
			get {
				SpriteRenderer r = GetComponent<SpriteRenderer>();
				Vector2 s = r != null && r.sprite != null ? (Vector2)r.sprite.bounds.size : Vector2.one;
				return new Vector2(s.x * scale.x / 2, s.y * scale.y / 2);
			}
		}
	}

	public static class Physics2D {
		static HashSet<KeyValuePair<Collider2D, Collider2D>> touching = new HashSet<KeyValuePair<Collider2D, Collider2D>>();

		internal static List<Collider2D> Colliders() {
			return Engine.Active<Collider2D>().Where(c => c.enabled && !c.destroyed).ToList();
		}

		/// <summary>The nearest enabled collider on the ray, triggers included; a zero direction tests the origin alone.</summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			Vector2 d = direction.normalized;
			return new RaycastHit2D { collider = Colliders().Select(c => new KeyValuePair<float, Collider2D>(c.Cast(origin, d), c))
				.Where(h => h.Key >= 0).OrderBy(h => h.Key).Select(h => h.Value).FirstOrDefault() };
		}

		internal static void Reset() { touching.Clear(); }

		internal static void Step() {
			float dt = Time.deltaTime;
			foreach (Rigidbody2D b in Engine.Active<Rigidbody2D>()) {
				if (b.dynamic && !b.resting) b.velocity.y -= 9.81f * b.gravityScale * dt;
				b.transform.position += (Vector3)(b.velocity * dt);
				b.resting = false;
			}
			List<Collider2D> all = Colliders();
			HashSet<KeyValuePair<Collider2D, Collider2D>> now = new HashSet<KeyValuePair<Collider2D, Collider2D>>();
			List<KeyValuePair<Collider2D, Collider2D>> fresh = new List<KeyValuePair<Collider2D, Collider2D>>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++) {
					Collider2D a = all[i], c = all[j];
					Rigidbody2D ab = a.body, cb = c.body;
					if ((ab == null && cb == null) || ab == cb || !a.Overlaps(c)) continue;
					KeyValuePair<Collider2D, Collider2D> pair = new KeyValuePair<Collider2D, Collider2D>(a, c);
					now.Add(pair);
					bool isNew = !touching.Contains(pair);
					if (isNew) fresh.Add(pair);
					Stop(a, c, isNew);
					Stop(c, a, isNew);
				}
			touching = now;
			// Only enter messages go out, while Unity also sends OnCollisionStay2D,
			// OnCollisionExit2D, OnTriggerStay2D and OnTriggerExit2D.
			foreach (KeyValuePair<Collider2D, Collider2D> p in fresh) {
				Collider2D a = p.Key, c = p.Value;
				if (a.isTrigger || c.isTrigger) {
					Tell(a, "OnTriggerEnter2D", c);
					Tell(c, "OnTriggerEnter2D", a);
				} else if (Dynamic(a) || Dynamic(c)) {
					Tell(a, "OnCollisionEnter2D", new Collision2D { gameObject = c.gameObject });
					Tell(c, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
				}
			}
		}

		static bool Dynamic(Collider2D c) { Rigidbody2D b = c.body; return b != null && b.dynamic; }

		/// <summary>A dynamic body on a solid collider without a dynamic body (ground, wall) stops there and stops falling.</summary>
		static void Stop(Collider2D mover, Collider2D solid, bool isNew) {
			if (mover.isTrigger || solid.isTrigger || !Dynamic(mover) || Dynamic(solid)) return;
			Rigidbody2D b = mover.body;
			b.resting = true;
			// Overlapping bodies are never pushed apart and the whole velocity, sideways part
			// included, becomes zero, while Unity separates the shapes.
			if (isNew) b.velocity = Vector2.zero;
		}

		static void Tell(Collider2D c, string message, object arg) {
			c.gameObject.SendMessage(message, arg);
			Rigidbody2D b = c.body;
			if (b != null && b.gameObject != c.gameObject) b.gameObject.SendMessage(message, arg);
		}
	}
}
