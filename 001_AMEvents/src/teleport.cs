using UnityEngine;

public class teleport : MonoBehaviour {
	public GameObject save;
	private bool f;
	private GameObject s;
	private Vector2 vel;
	private float win=1;



	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (f==true) {


			// win counts down from 1 while a ball is held, so the ball reappears about 1 s after
			// entry.
			if(win>=0){
			win-=Time.deltaTime;
			}


			if(win<=0){
			f=false;
				s.SetActive(true);
			// The vertical speed from entry is kept, but horizontal speed always restarts at 0.1.
			s.GetComponent<Rigidbody2D>().velocity= new Vector2(0.1f,vel.y);
			s.transform.position=save.transform.position;
				win=1;
}
		}
	}

	void OnTriggerEnter2D(Collider2D other){

		
		if (other.gameObject.tag == "bbb" && !f) {

			GameObject.Find("sndtruba").GetComponent<AudioSource>().Play();
			s=other.gameObject;
		vel=s.GetComponent<Rigidbody2D>().velocity;
		s.SetActive(false);
		f=true;

	}

	}
}
