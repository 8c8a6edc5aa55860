using UnityEngine;

/// <summary>
/// Once moving sideways, it waits 0.5 s, then fades to alpha 0 over 1 s.
/// </summary>
public class vzriv_tikvi : MonoBehaviour {

	private bool f=true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (GetComponent<Rigidbody2D>().velocity.x!=0 && f==true) {
			f=false;
			Invoke("al",0.5f);
		}

		// An exact 0 check; it works because the tween ends exactly at 0.
		if (gameObject.GetComponent<SpriteRenderer>().color.a==0) {
				Destroy(gameObject);
			}


		}

	void  al(){

		LeanTween.alpha(gameObject,0,1);

	}
}
