/*
 * Banner size from the shorter screen side at a 320:50 ratio, so 640 gives height 100. Both values
 * stay zero until resize runs.
 */
using UnityEngine;

public class MBanner {

	private static float _width;
	private static float _height;

	public static float width {
		get {
			return _width;
		}
	}

	public static float height {
		get {
			return _height;
		}
	}

	public static void resize() {
		_width = Mathf.Min(Screen.width, Screen.height);
		_height = _width * 50.0f / 320.0f;
	}
	
}
