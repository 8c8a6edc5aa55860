/*
 * Drops copies of smol at the save marker on a random 3–5 second cycle while Game.countflag is
 * set, and reports a lost round through Game.Complete when an object tagged "tikvi" enters its
 * trigger. Invert swaps its collider for a trigger circle and removes the bottle half a second
 * later.
 */
using UnityEngine;

public class Bottle : MonoBehaviour {

	public GameObject smol, save;
	GameObject drop, pumpkin;
	/// <summary>
	/// Starts at 3, so the first drop comes 3 seconds after countflag turns true, and later waits
	/// are random.
	/// </summary>
	float dropTimer = 3f;
	bool intact = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Camera.main.GetComponent<Game> ().countflag) {
			if(dropTimer>=0)
				dropTimer-=Time.deltaTime;
			if(dropTimer<=0)
			{
				GameObject.Find("drop").GetComponent<MSound>().play(0);
				drop = Instantiate(smol) as GameObject;
				drop.transform.parent = gameObject.transform;
				drop.transform.position = save.transform.position;
				dropTimer = Random.Range(3f, 5f);
			}
		}
	}
	public void Invert()
	{
		// intact makes this run once, so repeated hits add no second collider or timer.
		if (intact) {
			intact = false;
			Destroy (gameObject.GetComponent<PolygonCollider2D>());
			gameObject.AddComponent<CircleCollider2D>().radius = 2;
			gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
			Invoke("del", 0.5f);
		}
	}

	void del()
	{
		Destroy (gameObject);
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(other.gameObject.tag=="tikvi")
		{
			Camera.main.GetComponent<Game>().pumpingdelf = false;
			pumpkin = other.gameObject;
			other.rigidbody2D.fixedAngle = true;
			other.rigidbody2D.gravityScale = 0;
			other.gameObject.GetComponent<Animator>().SetBool("flag", false);
			for(int i = 0; i<other.gameObject.transform.childCount; i++)
			{
				LeanTween.alpha(other.gameObject.transform.GetChild(i).gameObject, 0, 0.1f);
			}
			// The 0.45 s delay lets the 0.1 s fade of the children finish before the round is
			// reported lost.
			Invoke("sss", 0.45f);
		}
		if(other.gameObject.tag == "beton")
		{
			other.gameObject.GetComponent<deldosk>().deldest(1.5f);
		}
	}
	void deltikvi()
	{
		Destroy (pumpkin);
	}
	void sss()
	{
		Camera.main.GetComponent<Game> ().Complete (false, 0);
	}
}
