/*
 * Moves a rocket upward at 3 units per second while isRising is set, and holds it still otherwise.
 * Touching a trigger tagged "stena" plays a sound, stops the rocket and swaps its collider. Half a
 * second later it sets the Game rokflag and destroys itself.
 */
using UnityEngine;

public class roket : MonoBehaviour {
	public bool isRising;
	public GameObject bomb;
	bool ff=true;
	// Use it for initialization
	void Start () {

	}
	
	// Update it is called once per frame
	void Update () {

		if (isRising) {
			
			
			rigidbody2D.velocity=new Vector2(0,3);
			
		} else {
			
			
			rigidbody2D.velocity=new Vector2(0,0);
			
			
			
		}


	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		check.checks (other,transform.position);

		if (other.gameObject.tag == "stena") {
			GameObject.Find("snddyn").GetComponent<AudioSource>().Play ();
			isRising=false;
			newcol();
			bomb.GetComponent<Animator>().SetBool("flag",false);
			Invoke("del",0.5f);
			
			
		}
	}
	void del()
	{
		Camera.main.GetComponent<Game>().rokflag = true;
		Destroy(gameObject);
	}
	public void newcol()
	{
		// ff lets the swap run only once, so repeated hits or calls never add extra circles to the
		// bomb.
		if (ff) {
			ff=false;
			Destroy(gameObject.GetComponent<PolygonCollider2D>());
			// The replacement is a trigger circle of radius 2.5 on the bomb, not on the rocket.
			bomb.AddComponent<CircleCollider2D>().radius=2.5f;
			bomb.GetComponent<CircleCollider2D>().isTrigger=true;
		}
	}
	public void newist()
	{
		gameObject.GetComponent<PolygonCollider2D>().isTrigger=true;
	}
}
