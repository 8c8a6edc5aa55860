using UnityEngine;

/// <summary>
/// Empty component; it has no fields and does nothing per frame.
/// </summary>
public class backscale : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
