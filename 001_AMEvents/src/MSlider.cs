/*
 * The first child's x scale is the value, so 0.5 shows a half-width fill; Start applies
 * DefaultValue.
 */
using UnityEngine;

public class MSlider : MonoBehaviour {

	public float DefaultValue;

	void Start() {
		value = DefaultValue;
	}

	public float value {
		get {
			return transform.GetChild(0).localScale.x;
		}
		set {
			Transform fill = transform.GetChild(0);
			Vector3 s = fill.localScale;
			s.x = value;
			fill.localScale = s;
		}
	}

}
