/*
 * Snaps this object to an edge, corner or the centre of its parent's rendered area, in the
 * parent's local space, then adds a padding offset. ReSpace reads both renderers' current bounds,
 * so it runs at Start and on each setAligment call, and must be rerun after either size changes.
 * Without a parent, or without a renderer on either object, it logs and leaves the position alone.
 */
using UnityEngine;

public class MLocalAligment : MonoBehaviour
{
	public enum AligmentType
	{
		NONE,
		LEFT,
		RIGHT,
		BOTTOM,
		TOP,
		CENTER,
		LEFT_CENTER,
		RIGHT_CENTER,
		TOP_LEFT,
		TOP_RIGHT,
		TOP_CENTER,
		BOTTOM_LEFT,
		BOTTOM_RIGHT,
		BOTTOM_CENTER
	}

	public AligmentType aligment;
	public Vector2 aligmentPadding;
	
	private SpriteRenderer parentRenderer;
	private Vector3 parentSize;
	/// <summary>
	/// World-space bounds sizes, refreshed on every ReSpace.
	/// </summary>
	private Vector3 objectSize; 

	public void setAligment(AligmentType type, Vector2 padding) {
		aligment = type;
		aligmentPadding = padding;
		ReSpace();
	}

	public void setAligment(AligmentType type) {
		aligment = type;
		// This overload also resets padding to zero.
		aligmentPadding = new Vector2();
		ReSpace();
	}
	
	void Start()
	{
		ReSpace();
	}

	public void ReSpace() {
		if (this.transform.parent == null) {
			Debug.Log("no parent to local align");
			return;
		}

		if (this.transform.parent.gameObject.GetComponent<Renderer>() != null) {
			parentSize = this.transform.parent.gameObject.renderer.bounds.size;
			if (this.gameObject.GetComponent<Renderer>() != null) {
				objectSize = this.renderer.bounds.size;
			} else {
				Debug.Log("no Renderer on GameObject");
				return;
			}
		} else {
			Debug.Log("no Renderer on parent");
			return;
		}


		Vector3 currentPosition = this.transform.localPosition;
		// Padding is added in the parent's axes after aligning, so a positive x pushes a
		// RIGHT-aligned object outward, past the edge.
		Vector3 padding = new Vector3(aligmentPadding.x, aligmentPadding.y,0);

		// Offsets are measured from the parent's local origin, so they match its edges when its
		// sprite is centred on its pivot. NONE has no case and leaves the position as is, and z is
		// always kept.
		switch (aligment) {
		case AligmentType.LEFT:
			// Example: parent width 4 and object width 1 give x = -2 + 0.5 = -1.5, putting the
			// object's left edge on the parent's; y keeps its current value.
			currentPosition = new Vector3(0f - parentSize.x / 2f + objectSize.x / 2f, currentPosition.y, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.RIGHT:
			currentPosition = new Vector3(0f + parentSize.x / 2f - objectSize.x / 2f, currentPosition.y, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.BOTTOM:
			currentPosition = new Vector3(currentPosition.x, 0f - parentSize.y / 2f + objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.TOP:
			currentPosition = new Vector3(currentPosition.x, 0f + parentSize.y / 2f - objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.CENTER:
			// Unlike the single-axis cases, the CENTER variants also zero the axis they do not
			// align.
			currentPosition = new Vector3(0,0, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.LEFT_CENTER:
			currentPosition = new Vector3(0f - parentSize.x / 2f + objectSize.x / 2f, 0, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.RIGHT_CENTER:
			currentPosition = new Vector3(0f + parentSize.x / 2f - objectSize.x / 2f,0, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.TOP_CENTER:
			currentPosition = new Vector3(0, 0 + parentSize.y / 2f - objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.BOTTOM_CENTER:
			currentPosition = new Vector3(0,0 - parentSize.y / 2f + objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.BOTTOM_LEFT:
			currentPosition = new Vector3(0f - parentSize.x / 2f + objectSize.x / 2f, 0f - parentSize.y / 2f + objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.BOTTOM_RIGHT:
			currentPosition = new Vector3(0f + parentSize.x / 2f - objectSize.x / 2f, 0f - parentSize.y / 2f + objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.TOP_LEFT:
			currentPosition = new Vector3(0f - parentSize.x / 2f + objectSize.x / 2f, 0 + parentSize.y / 2f - objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		case AligmentType.TOP_RIGHT:
			currentPosition = new Vector3(0f + parentSize.x / 2f - objectSize.x / 2f, 0 + parentSize.y / 2f - objectSize.y / 2f, currentPosition.z);
			this.transform.localPosition = currentPosition + padding;
			break;
		}

	}
	
	
}
