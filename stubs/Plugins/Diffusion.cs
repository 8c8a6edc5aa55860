// Stand-in for the Diffusion social sharing plug-in (no network; the host sets the accounts), not the real product.
using System.Collections;
using UnityEngine;

/// <summary>
/// One frame later sends eventReceiver OnCompleted if that platform's flag is set, or always for
/// Share, else OnCancelled.
/// </summary>
public class Diffusion : MonoBehaviour {

	public GameObject eventReceiver;
	public static bool facebookConnected, twitterConnected;

	public static bool isFacebookConnected() {
		return facebookConnected;
	}

	public static bool isTwitterConnected() {
		return twitterConnected;
	}

	public void PostToFacebook(string message, string url, string imagePath) {
		StartCoroutine(report(DiffusionPlatform.Facebook));
	}

	public void PostToTwitter(string message, string url, string imagePath) {
		StartCoroutine(report(DiffusionPlatform.Twitter));
	}

	public void Share(string message, string url, string imagePath) {
		StartCoroutine(report(DiffusionPlatform.Custom));
	}

	IEnumerator report(DiffusionPlatform platform) {
		yield return null;
		bool connected = platform == DiffusionPlatform.Custom
			|| (platform == DiffusionPlatform.Facebook ? facebookConnected : twitterConnected);
		if(eventReceiver == null) yield break;
		if(connected) {
			eventReceiver.SendMessage("OnCompleted", platform);
		} else {
			eventReceiver.SendMessage("OnCancelled", null);
		}
	}

}
