/*
 * Picks a random sprite at start if the cloud flag is on. While the flag holds, the cloud drifts
 * right at one unit per second and is destroyed once x reaches 25. Otherwise it is stopped.
 */
using UnityEngine;

public class oblako : MonoBehaviour {

	public Sprite[] sprites;
	// Use this for initialization
	void Start () {
			
		if (Camera.main.GetComponent<Game> ().oblakoflag) {
			
			gameObject.GetComponent<SpriteRenderer>().sprite=sprites[Random.Range(0,sprites.Length)];
			


		}



		




	}
	
	// Update is called once per frame
	void Update () {
		
		if (Camera.main.GetComponent<Game> ().oblakoflag) {
			
			
			if (transform.position.x >= 25) {
				
				
				Destroy (gameObject);
			}
			rigidbody2D.velocity = new Vector2 (1, 0);
			
		}
		
		if (!Camera.main.GetComponent<Game> ().oblakoflag) {
			
			
			rigidbody2D.velocity = Vector2.zero;
			
		}
		
		
		
	}

}
