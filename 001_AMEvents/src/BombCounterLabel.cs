/*
 * Each frame, writes the main camera's Game bomb count into this TextMesh.
 */
using UnityEngine;

public class BombCounterLabel : MonoBehaviour {


	void Start () {
	
	}
	
	void Update () {
		gameObject.GetComponent<TextMesh>().text = "" + Camera.main.GetComponent<Game>().countbomb;
	}
}
