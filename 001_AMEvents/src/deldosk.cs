/*
 * Fades an object's alpha to zero over tim seconds with LeanTween and destroys it after the same
 * time.
 */
using UnityEngine;

public class deldosk : MonoBehaviour {

	void Start () {
	
	}
	
	public void deldest(float tim)
	{
		LeanTween.alpha(this.gameObject, 0, tim);
		Destroy (this.gameObject,tim);
	}
	void Update () {
	}
}
