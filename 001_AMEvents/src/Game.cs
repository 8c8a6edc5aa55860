/*
 * Level state for the scene: bomb and pumpkin counts, flags, and Complete, which records the
 * outcome and stars once and pauses the application.
 */
using UnityEngine;

public class Game : MScene {

	public int countbomb;
	public int contpump;
	public bool countflag = true, oblakoflag = true, rokflag = true, pumpingdelf = true;
	public bool completed, won;
	public int stars;

	public void Complete(bool win, int stars) {
		// Later calls return here, so the first outcome and stars stand.
		if(completed) return;
		completed = true;
		won = win;
		this.stars = stars;
		countflag = false;
		MApplication.instance.pause = true;
		Debug.Log("Level complete: " + (win ? "won" : "lost"));
	}

}
