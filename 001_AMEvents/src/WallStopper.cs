/*
 * Stops a 2D body when it touches objects tagged stena, box, no or beton, then plays a sound,
 * shrinks the body, clears its animator flag and destroys it. Awake keeps the collider solid for
 * 0.5 s before making it a trigger.
 */
using UnityEngine;

public class WallStopper : MonoBehaviour {
	 
		////////////    ______  WallStopper   ////////////////////

	// Use this for initialization
	void Awake () {
	tr();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void  OnTriggerEnter2D(Collider2D other){

		if (other.gameObject.tag == "stena") {
			
			// All four tags get the same handling: zero velocity, no gravity, a solid collider,
			// and st after 0.1 s.
			GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
			GetComponent<Rigidbody2D>().gravityScale=0;
			GetComponent<Collider2D>().isTrigger=false;
			Invoke("st",0.1f);
				}

				if (other.gameObject.tag == "box") {

					GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
			GetComponent<Rigidbody2D>().gravityScale=0;
			GetComponent<Collider2D>().isTrigger=false;
			Invoke("st",0.1f);
				}

						if (other.gameObject.tag == "no") {

							GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
			GetComponent<Rigidbody2D>().gravityScale=0;
			GetComponent<Collider2D>().isTrigger=false;
			Invoke("st",0.1f);
						}

						if (other.gameObject.tag == "beton") {

						
							GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
			GetComponent<Rigidbody2D>().gravityScale=0;
			GetComponent<Collider2D>().isTrigger=false;
			Invoke("st",0.1f);
						}



	
	}

	void  st(){

		// Needs a scene object named phhh that has an MSound component.
		GameObject.Find("phhh").GetComponent<MSound>().play();
		transform.localScale=new Vector2(0.5f,0.5f);
		gameObject.GetComponent<Animator>().SetBool("flag",false);
		// The shrunken object stays visible for 0.5 s before del removes it.
		Invoke("del",0.5f);

	}

	void  del(){

		Destroy(gameObject);

	}

	////////////  tr  ///////////////

	void tr(){
			GetComponent<Collider2D>().isTrigger=false;
			Invoke("tr2",0.5f);

	}

	void tr2(){

		GetComponent<Collider2D>().isTrigger=true;
		GetComponent<Rigidbody2D>().fixedAngle=true;
	}
}
