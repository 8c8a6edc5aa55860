/*
 * Base popup: InitGui runs on Awake and by default hides the settings object; Escape triggers
 * OnBackClick, which by default plays the scene's UpSnd sound if it is found.
 */
using UnityEngine;

public class MPopup : MonoBehaviour {

	public MButton resumeBtn;
	public GameObject label;
	public GameObject setting;

	void Awake() {
		InitGui();
	}

	protected virtual void InitGui() {
		setting.SetActive(false);
	}

	void LateUpdate() {
		if(Input.GetKeyDown(KeyCode.Escape)) OnBackClick();
	}

	protected virtual void OnBackClick() {
		MSound sound = getSound("UpSnd");
		if(sound != null) sound.play();
	}

	protected virtual void OnDestroy() {
	}

	protected MSound getSound(string name) {
		return MScene.instance.getSound(name);
	}

}
