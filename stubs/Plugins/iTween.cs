// Stand-in for the iTween animation plug-in (MoveTo, ScaleTo, ColorTo, linear only), not the real product.
using System.Collections;
using UnityEngine;

/// <summary>
/// Adds a component that linearly moves, scales or fades its object (time defaults to 1 s), then
/// sends oncomplete to oncompletetarget or itself; keys such as delay and easetype are ignored.
/// </summary>
public class iTween : MonoBehaviour {

	public enum EaseType { linear }

	string key;
	Vector3 from, to;
	float time, elapsed;
	string oncomplete;
	GameObject target;

	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for(int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void MoveTo(GameObject go, Hashtable args) {
		add(go, args, "position", go.transform.position, (Vector3)args["position"]);
	}

	public static void ScaleTo(GameObject go, Hashtable args) {
		add(go, args, "scale", go.transform.localScale, (Vector3)args["scale"]);
	}

	public static void ColorTo(GameObject go, Hashtable args) {
		float a = go.GetComponent<SpriteRenderer>().color.a;
		add(go, args, "a", new Vector3(a, 0, 0), new Vector3(System.Convert.ToSingle(args["a"]), 0, 0));
	}

	static void add(GameObject go, Hashtable args, string key, Vector3 from, Vector3 to) {
		iTween tween = go.AddComponent<iTween>();
		tween.key = key;
		tween.from = from;
		tween.to = to;
		tween.time = args.Contains("time") ? System.Convert.ToSingle(args["time"]) : 1f;
		tween.oncomplete = args["oncomplete"] as string;
		tween.target = args["oncompletetarget"] as GameObject;
		if(tween.target == null) tween.target = go;
	}

	void Update() {
		elapsed += Time.deltaTime;
		bool done = elapsed >= time;
		apply(done ? to : Vector3.Lerp(from, to, elapsed / time));
		if(done) {
			if(oncomplete != null) target.SendMessage(oncomplete, null);
			Destroy(this);
		}
	}

	void apply(Vector3 v) {
		if(key == "position") {
			transform.position = v;
		} else if(key == "scale") {
			transform.localScale = v;
		} else {
			SpriteRenderer sr = GetComponent<SpriteRenderer>();
			Color c = sr.color;
			c.a = v.x;
			sr.color = c;
		}
	}

}
