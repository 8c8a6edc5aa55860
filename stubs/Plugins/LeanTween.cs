// Stand-in for the LeanTween tweening plug-in (only alpha), not the real product.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only alpha, linear and with no returned descriptor: one updater object fades each SpriteRenderer
/// and drops finished or null-target tweens.
/// </summary>
public class LeanTween : MonoBehaviour {

	class Tween {
		public GameObject target;
		public float from, to, time, elapsed;
	}

	static List<Tween> tweens = new List<Tween>();
	static LeanTween updater;

	public static void alpha(GameObject go, float to, float time) {
		if(updater == null) {
			tweens.Clear();
			updater = new GameObject("~LeanTween").AddComponent<LeanTween>();
		}
		SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
		if(sr == null) return;
		Tween tween = new Tween();
		tween.target = go;
		tween.from = sr.color.a;
		tween.to = to;
		tween.time = time;
		tweens.Add(tween);
	}

	void Update() {
		for(int i = 0; i < tweens.Count; ) {
			Tween tween = tweens[i];
			if(tween.target == null) {
				tweens.RemoveAt(i);
				continue;
			}
			tween.elapsed += Time.deltaTime;
			bool done = tween.elapsed >= tween.time;
			SpriteRenderer sr = tween.target.GetComponent<SpriteRenderer>();
			Color c = sr.color;
			c.a = done ? tween.to : Mathf.Lerp(tween.from, tween.to, tween.elapsed / tween.time);
			sr.color = c;
			if(done) {
				tweens.RemoveAt(i);
			} else {
				i++;
			}
		}
	}

}
