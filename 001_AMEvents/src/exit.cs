/*
 * When the mouse is released it hides tutor. One second later it sets Game's countflag and
 * oblakoflag and destroys tutor.
 */
using UnityEngine;

public class exit : MonoBehaviour {
	public GameObject tutor;
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnMouseDown()
	{
	}
	void OnMouseUp()
	{
		tutor.SetActive (false);
		Invoke("sec",1);
	}
	void sec()
	{
		Camera.main.GetComponent<Game>().countflag = true;
		Camera.main.GetComponent<Game>().oblakoflag = true;
		Destroy (tutor);
	}
}
