using UnityEngine;

/// <summary>
/// Static helpers that apply a blast from a point to the collider it touched, choosing the effect
/// by the collider's tag.
/// </summary>
public class check : MonoBehaviour {
	public static bool shown = false;
	private static Vector2 dist;
	private GameObject[] x;
	private int k;
	void Start () {
		dist = Vector2.zero;
	}
	void Update () {
	}
	/// <summary>
	/// For the five breakable tags, the blast only counts if a ray from the source toward the
	/// target first hits something not tagged "no". The source's collider is off only while the
	/// ray is cast.
	/// </summary>
	public static void proverka(Collider2D qwe, Transform vec)
	{
		if(qwe.gameObject.tag=="tikvi")
		{
		// Switched off first so the raycast from the source's own position does not hit the source
		// itself.
		vec.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
		RaycastHit2D qw = Physics2D.Raycast(vec.position,qwe.gameObject.transform.position-vec.position);
		if (qw.collider != null)
		{
			if(qw.collider.gameObject.tag != "no")
			{
				check.checks(qwe,vec.position);
			}
		}
		vec.gameObject.collider2D.enabled = true;
		}
		if(qwe.gameObject.tag=="box")
		{
			vec.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D qw = Physics2D.Raycast(vec.position,qwe.gameObject.transform.position-vec.position);
			if (qw.collider != null)
			{
				if(qw.collider.gameObject.tag != "no")
				{
					check.checks(qwe,vec.position);
				}
			}
			vec.gameObject.collider2D.enabled = true;
		}
		if(qwe.gameObject.tag=="botl")
		{
			vec.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D qw = Physics2D.Raycast(vec.position,qwe.gameObject.transform.position-vec.position);
			if (qw.collider != null)
			{
				if(qw.collider.gameObject.tag != "no")
				{
					check.checks(qwe,vec.position);
				}
			}
			vec.gameObject.collider2D.enabled = true;
		}
		if(qwe.gameObject.tag=="dinomit")
		{
			vec.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D qw = Physics2D.Raycast(vec.position,qwe.gameObject.transform.position-vec.position);
			if (qw.collider != null)
			{
				if(qw.collider.gameObject.tag != "no")
				{
					check.checks(qwe,vec.position);
				}
			}
			vec.gameObject.collider2D.enabled = true;
		}
		if(qwe.gameObject.tag=="roket")
		{
			vec.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D qw = Physics2D.Raycast(vec.position,qwe.gameObject.transform.position-vec.position);
			if (qw.collider != null)
			{
				if(qw.collider.gameObject.tag != "no")
				{
					check.checks(qwe,vec.position);
				}
			}
			vec.gameObject.collider2D.enabled = true;
		}
	}
	/// <summary>
	/// dist.normalized*dist.magnitude is just dist, so the push grows with distance. For example,
	/// an obj1 two units away gets a force of 2*300 = 600.
	/// </summary>
	public static void checks(Collider2D qwe, Vector3 vec)
	{
		if(qwe.gameObject.tag == "obj1")
		{
			// This subtracts the world-space blast point from localPosition, and the result is
			// stored in a static Vector2, so z is dropped.
			dist = qwe.transform.localPosition - vec;
			qwe.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,vec);
		}
		if(qwe.gameObject.tag == "obj2")
		{
			dist = qwe.transform.localPosition - vec;
			qwe.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,vec);
		}
		if(qwe.gameObject.tag == "obj3")
		{
			dist = qwe.transform.localPosition - vec;
			qwe.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,vec);
		}
		if(qwe.gameObject.tag == "tikvi")
		{
				// The pumpkin counter drops once per pumpkin broken.
				Camera.main.GetComponent<Game>().contpump--;
				// The sound is restarted only if it is silent, so several hits in one blast do not
				// stack it.
				if(!GameObject.Find("sndpump").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("sndpump").GetComponent<AudioSource>().Play();
				}
				// Each piece becomes loose debris: normal scale, physics on, a solid collider, a
				// push away from the blast, and a 2 s fade.
				for(int p=0; p<qwe.gameObject.transform.childCount; p++)
				{
					qwe.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
					qwe.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
					qwe.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
					dist = qwe.gameObject.transform.GetChild(p).transform.position - vec;
					qwe.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*440f,vec);
					qwe.gameObject.transform.GetChild(p).GetComponent<deldosk>().deldest(2);
				}
				// Children are detached before Destroy so the pieces outlive their parent.
				qwe.transform.DetachChildren();
				Destroy (qwe.gameObject);
		}
		if(qwe.gameObject.tag == "tikvitutor")
		{
			if(!GameObject.Find("sndpump").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndpump").GetComponent<AudioSource>().Play();
			}
			// Children are collected into the array first because reparenting changes the child
			// list during the loop.
			GameObject[] qq = new GameObject[qwe.gameObject.transform.childCount];
			for(int p=0; p<qwe.gameObject.transform.childCount; p++)
			{
				qq[p] = qwe.gameObject.transform.GetChild(p).gameObject;
			}
			for(int p=0; p<qq.Length; p++)
			{
				// Pieces are moved under "tutorial", so they go when that object is destroyed.
				// They fade in 1 s.
				qq[p].transform.parent = GameObject.Find("tutorial").transform;
				qq[p].transform.localScale = new Vector2(1,1);
				qq[p].rigidbody2D.isKinematic = false;
				qq[p].collider2D.isTrigger = false;
				dist = qq[p].transform.position - vec;
				qq[p].rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*440f,vec);
				qq[p].GetComponent<deldosk>().deldest(1);
			}
			Destroy (qwe.gameObject);
		}
		if(qwe.gameObject.tag == "box")
		{
			if(!GameObject.Find("sndbox").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndbox").GetComponent<AudioSource>().Play();
			}
				for(int p=0; p<qwe.gameObject.transform.childCount; p++)
				{
					qwe.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
					// Random mass and gravity in 0.5–1.5 make the box pieces scatter and fall
					// unevenly.
					qwe.gameObject.transform.GetChild(p).rigidbody2D.mass = Random.Range(0.5f,1.5f);
					qwe.gameObject.transform.GetChild(p).rigidbody2D.gravityScale = Random.Range(0.5f,1.5f);
					qwe.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
					qwe.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
					dist = qwe.gameObject.transform.GetChild(p).position - vec;
					qwe.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*240f,vec);
					qwe.gameObject.transform.GetChild(p).GetComponent<deldosk>().deldest(2);
				}
				qwe.transform.DetachChildren();
				Destroy (qwe.gameObject);
		}
		// Same split as box, but with no sound and no fade, so these pieces stay in the scene.
		if(qwe.gameObject.tag == "boxdead")
		{
			qwe.gameObject.GetComponent<Animator>().SetBool("flag",false);
			for(int p=0; p<qwe.gameObject.transform.childCount; p++)
			{
				qwe.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
				qwe.gameObject.transform.GetChild(p).rigidbody2D.mass = Random.Range(0.5f,1.5f);
				qwe.gameObject.transform.GetChild(p).rigidbody2D.gravityScale = Random.Range(0.5f,1.5f);
				qwe.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
				qwe.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
				dist = qwe.gameObject.transform.GetChild(p).transform.position - vec;
				qwe.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*240f,vec);
			}
			qwe.transform.DetachChildren();
			Destroy (qwe.gameObject);
		}
		if(qwe.gameObject.tag == "roket")
		{
			if(!GameObject.Find("sndroket").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndroket").GetComponent<AudioSource>().Play();
			}
			Camera.main.GetComponent<Game>().rokflag = false;
			qwe.gameObject.GetComponent<Animator>().SetBool("flag",false);
			qwe.gameObject.GetComponent<roket>().isRising = true;
			qwe.gameObject.GetComponent<roket>().newist();
		}
		if(qwe.gameObject.tag == "botl")
		{
			if(!GameObject.Find("sndbutl").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndbutl").GetComponent<AudioSource>().Play();
			}
			qwe.gameObject.GetComponent<Animator>().SetBool("flag",false);
			qwe.gameObject.GetComponent<Bottle>().Invert();
		}
		if(qwe.gameObject.tag == "dinomit")
		{
			if(!GameObject.Find("snddyn").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("snddyn").GetComponent<AudioSource>().Play();
			}
			// SwapToCircleCollider ignores repeat calls, so hitting the same dynamite twice does
			// nothing more.
			qwe.gameObject.GetComponent<dinomit>().boom.GetComponent<Animator>().SetBool("flag",false);
			qwe.gameObject.GetComponent<dinomit>().SwapToCircleCollider();
		}
		if(qwe.gameObject.tag == "dinomittut")
		{
			if(!GameObject.Find("snddyn").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("snddyn").GetComponent<AudioSource>().Play();
			}
			qwe.gameObject.GetComponent<dinomittut>().boom.GetComponent<Animator>().SetBool("flag",false);
			qwe.gameObject.GetComponent<dinomittut>().SwapToCircleCollider();
		}
		if(qwe.gameObject.tag == "balka")
		{
			// The beam is released from kinematic before the push; otherwise AddForce would not
			// move it. Factor 40 is far weaker than the other tags.
			qwe.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			dist = qwe.transform.localPosition - vec;
			qwe.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*40f,vec);
		}
	}
}
