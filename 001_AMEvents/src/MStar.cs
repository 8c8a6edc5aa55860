/*
 * A sprite made fully opaque again each time it is enabled.
 */
using UnityEngine;

public class MStar : MSprite {

	void OnEnable() {
		alpha = 1;
	}

}
