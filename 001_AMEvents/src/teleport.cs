using UnityEngine;

public class teleport : MonoBehaviour {
	public GameObject save;
	private bool holding;
	private GameObject ball;
	private Vector2 vel;
	private float holdTimer=1;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (holding==true) {


			// holdTimer counts down from 1 while a ball is held, so the ball reappears about 1 s after
			// entry.
			if(holdTimer>=0){
			holdTimer-=Time.deltaTime;
			}


			if(holdTimer<=0){
			holding=false;
				ball.SetActive(true);
			// The vertical speed from entry is kept, but horizontal speed always restarts at 0.1.
			ball.GetComponent<Rigidbody2D>().velocity= new Vector2(0.1f,vel.y);
			ball.transform.position=save.transform.position;
				holdTimer=1;
}
		}
	}

	void OnTriggerEnter2D(Collider2D other){

		
		if (other.gameObject.tag == "bbb" && !holding) {

			GameObject.Find("sndtruba").GetComponent<AudioSource>().Play();
			ball=other.gameObject;
		vel=ball.GetComponent<Rigidbody2D>().velocity;
		ball.SetActive(false);
		holding=true;

	}

	}
}
