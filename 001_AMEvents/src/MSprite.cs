/*
 * Property shortcuts for a sprite: SpriteRenderer alpha, world x and y, local scale per axis, and
 * world-space width and height from the renderer bounds.
 */
using UnityEngine;

public class MSprite : MonoBehaviour {

	public float alpha {
		get {
			return GetComponent<SpriteRenderer>().color.a;
		}
		set {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			Color c = sr.color;
			c.a = value;
			sr.color = c;
		}
	}

	public float scaleX {
		get {
			return transform.localScale.x;
		}
		set {
			// Transform scale, position and colour are value copies, so each setter reads, changes
			// one part and writes back; assigning transform.localScale.x directly would not
			// compile.
			Vector3 s = transform.localScale;
			s.x = value;
			transform.localScale = s;
		}
	}

	public float scaleY {
		get {
			return transform.localScale.y;
		}
		set {
			Vector3 s = transform.localScale;
			s.y = value;
			transform.localScale = s;
		}
	}

	public float x {
		get {
			return transform.position.x;
		}
		set {
			Vector3 p = transform.position;
			p.x = value;
			transform.position = p;
		}
	}

	public float y {
		get {
			return transform.position.y;
		}
		set {
			Vector3 p = transform.position;
			p.y = value;
			transform.position = p;
		}
	}

	public float width {
		get {
			return renderer.bounds.size.x;
		}
	}

	public float height {
		get {
			return renderer.bounds.size.y;
		}
	}

}
