using UnityEngine;

public class boxdead : MonoBehaviour {

	GameObject s;
	bool f = true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void delanim()
	{
		Destroy (gameObject.GetComponent<CircleCollider2D> ());
	}
	void newcir()
	{
		// f limits the swap to a single call; later calls change nothing.
		if (f) {
			Destroy (gameObject.GetComponent<PolygonCollider2D>());
			gameObject.AddComponent<CircleCollider2D>().radius = 2.5f;
			gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
			f = false;
		}
	}
}
