/*
 * Sprite button that shrinks to 90% while pressed, calls onDown on press and calls onClick only
 * when released over the object it was pressed on.
 */
using UnityEngine;

public class MButton : MonoBehaviour {

	public delegate void Func(MButton target);

	public Func onDown, onClick;
	public Vector2 baseScale;

	public virtual void Start() {
		// Captured once, so each press scales from this size instead of compounding.
		baseScale = new Vector2(transform.localScale.x, transform.localScale.y);
	}

	void OnMouseDown() {
		setScale(0.9f);
		if(onDown != null) onDown(this);
	}

	void OnMouseUp() {
		setScale(1f);
	}

	void OnMouseUpAsButton() {
		if(onClick != null) onClick(this);
	}

	void setScale(float k) {
		transform.localScale = new Vector3(baseScale.x * k, baseScale.y * k, transform.localScale.z);
	}

}
