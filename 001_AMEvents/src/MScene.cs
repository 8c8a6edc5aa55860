/*
 * Registers itself as the current scene on Awake and finds sound objects by name.
 */
using UnityEngine;

public class MScene : MonoBehaviour {

	public static MScene instance;

	void Awake() {
		instance = this;
	}

	public MSound getSound(string name) {
		GameObject go = GameObject.Find(name);
		return go != null ? go.GetComponent<MSound>() : null;
	}

}
