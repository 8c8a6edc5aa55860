/*
 * Lazily created shared settings (stars, pause, current level) and the world rectangle the main
 * camera shows.
 */
using UnityEngine;

public class MApplication {

	private static MApplication _instance;

	public bool useStars;
	public bool pause;
	public int currentLevel;

	public static MApplication instance {
		get {
			if(_instance == null) _instance = new MApplication();
			return _instance;
		}
	}

	public Rect worldViewArea {
		get {
			Camera cam = Camera.main;
			// Orthographic size is half the view height; e.g. size 5 on 1280x720 gives 10 tall and
			// 17.78 wide, centred on the camera.
			float height = 2f * cam.orthographicSize;
			float width = height * Screen.width / Screen.height;
			Vector3 pos = cam.transform.position;
			return new Rect(pos.x - width / 2f, pos.y - height / 2f, width, height);
		}
	}

}
