/*
 * Passes text and character size through to the object's TextMesh, and gives the rendered width
 * and height in world units from the renderer bounds.
 */
using UnityEngine;

public class MLabel : MonoBehaviour {

	public string text {
		get {
			return GetComponent<TextMesh>().text;
		}
		set {
			GetComponent<TextMesh>().text = value;
		}
	}

	public float textSize {
		get {
			return GetComponent<TextMesh>().characterSize;
		}
		set {
			GetComponent<TextMesh>().characterSize = value;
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
