/*
 * Plays the clip at index (default 0) through the object's AudioSource, or the source's own clip
 * when clips is empty; resumeAll unpauses every MSound's source.
 */
using UnityEngine;

public class MSound : MonoBehaviour {

	public AudioClip[] clips;

	public void play(int index = 0) {
		AudioSource source = GetComponent<AudioSource>();
		if(clips != null && clips.Length > 0) source.clip = clips[index];
		source.Play();
	}

	public static void resumeAll() {
		foreach(MSound sound in FindObjectsOfType<MSound>()) {
			sound.GetComponent<AudioSource>().UnPause();
		}
	}

}
