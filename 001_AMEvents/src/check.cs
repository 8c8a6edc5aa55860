/*
 * Applies blast effects in a 2D physics game. proverka lets a blast through only when line of
 * sight holds for five tags, then hands the target to checks. checks picks a branch from the
 * target's tag. It pushes plain physics objects, breaks containers into loose pieces that fade
 * through deldosk, and starts bottles, rockets and dynamite through their own components. dinomit
 * and dinomittut call checks from their trigger handlers, so one blast can set off more blasts.
 * Every branch overwrites the shared static dist before using it.
 */
using UnityEngine;

public class check : MonoBehaviour {
	public static bool shown = false;
	/// <summary>
	/// Scratch offset from the blast point to a target. It is static because checks is static, and
	/// assigning a Vector3 difference to it drops z.
	/// </summary>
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
	public static void proverka(Collider2D target, Transform source)
	{
		// A GameObject has one tag, so at most one of these five identical blocks runs per call.
		if(target.gameObject.tag=="tikvi")
		{
		// The ray starts at the source's centre, so the source's own collider is turned off first;
		// otherwise it would be the first hit.
		source.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
		// The direction is not normalised and no distance is given, so this returns the first
		// collider anywhere along the line, which may be the target or something in between.
		RaycastHit2D hit = Physics2D.Raycast(source.position,target.gameObject.transform.position-source.position);
		if (hit.collider != null)
		{
			// Only a first hit tagged "no" blocks the blast. Any other first hit lets checks run,
			// even one that is not the target.
			if(hit.collider.gameObject.tag != "no")
			{
				// The blast point passed on is the source's position, not the hit point.
				check.checks(target,source.position);
			}
		}
		source.gameObject.collider2D.enabled = true;
		}
		if(target.gameObject.tag=="box")
		{
			source.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D hit = Physics2D.Raycast(source.position,target.gameObject.transform.position-source.position);
			if (hit.collider != null)
			{
				if(hit.collider.gameObject.tag != "no")
				{
					check.checks(target,source.position);
				}
			}
			source.gameObject.collider2D.enabled = true;
		}
		if(target.gameObject.tag=="botl")
		{
			source.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D hit = Physics2D.Raycast(source.position,target.gameObject.transform.position-source.position);
			if (hit.collider != null)
			{
				if(hit.collider.gameObject.tag != "no")
				{
					check.checks(target,source.position);
				}
			}
			source.gameObject.collider2D.enabled = true;
		}
		if(target.gameObject.tag=="dinomit")
		{
			source.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D hit = Physics2D.Raycast(source.position,target.gameObject.transform.position-source.position);
			if (hit.collider != null)
			{
				if(hit.collider.gameObject.tag != "no")
				{
					check.checks(target,source.position);
				}
			}
			source.gameObject.collider2D.enabled = true;
		}
		if(target.gameObject.tag=="roket")
		{
			source.gameObject.collider2D.enabled = false; //отключает коллайдер у бомбы и сапога
			RaycastHit2D hit = Physics2D.Raycast(source.position,target.gameObject.transform.position-source.position);
			if (hit.collider != null)
			{
				if(hit.collider.gameObject.tag != "no")
				{
					check.checks(target,source.position);
				}
			}
			source.gameObject.collider2D.enabled = true;
		}
	}
	/// <summary>
	/// Does nothing for tags not listed. blastPoint is used both for the offset and as the world
	/// point where force is applied.
	/// </summary>
	public static void checks(Collider2D target, Vector3 blastPoint)
	{
		if(target.gameObject.tag == "obj1")
		{
			// The force is dist.normalized*dist.magnitude*300, which equals dist*300, so a farther
			// object gets a harder push; for example, an offset of (2,0) gives (600,0).
			dist = target.transform.localPosition - blastPoint;
			target.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,blastPoint);
		}
		if(target.gameObject.tag == "obj2")
		{
			dist = target.transform.localPosition - blastPoint;
			target.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,blastPoint);
		}
		if(target.gameObject.tag == "obj3")
		{
			dist = target.transform.localPosition - blastPoint;
			target.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*300f,blastPoint);
		}
		if(target.gameObject.tag == "tikvi")
		{
				// Decrements contpump on the Game component of the main camera once per broken
				// object.
				Camera.main.GetComponent<Game>().contpump--;
				// The sound starts only if it is not already playing, so several breaks close
				// together do not restart it.
				if(!GameObject.Find("sndpump").GetComponent<AudioSource>().isPlaying)
				{
					GameObject.Find("sndpump").GetComponent<AudioSource>().Play();
				}
				// Each child is one piece. It is set to full scale, made a dynamic solid body,
				// pushed at 440 times its offset, and fades out and is destroyed after 2 seconds.
				for(int p=0; p<target.gameObject.transform.childCount; p++)
				{
					target.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
					target.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
					target.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
					dist = target.gameObject.transform.GetChild(p).transform.position - blastPoint;
					target.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*440f,blastPoint);
					target.gameObject.transform.GetChild(p).GetComponent<deldosk>().deldest(2);
				}
				// Detaching first keeps the flying pieces alive when the parent is destroyed on
				// the next line.
				target.transform.DetachChildren();
				Destroy (target.gameObject);
		}
		if(target.gameObject.tag == "tikvitutor")
		{
			if(!GameObject.Find("sndpump").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndpump").GetComponent<AudioSource>().Play();
			}
			// References are copied first because reparenting inside the loop removes children
			// from target and would shift GetChild indices.
			GameObject[] pieces = new GameObject[target.gameObject.transform.childCount];
			for(int p=0; p<target.gameObject.transform.childCount; p++)
			{
				pieces[p] = target.gameObject.transform.GetChild(p).gameObject;
			}
			for(int p=0; p<pieces.Length; p++)
			{
				// These pieces are moved under the object named tutorial rather than detached, and
				// they fade over 1 second instead of 2.
				pieces[p].transform.parent = GameObject.Find("tutorial").transform;
				pieces[p].transform.localScale = new Vector2(1,1);
				pieces[p].rigidbody2D.isKinematic = false;
				pieces[p].collider2D.isTrigger = false;
				dist = pieces[p].transform.position - blastPoint;
				pieces[p].rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*440f,blastPoint);
				pieces[p].GetComponent<deldosk>().deldest(1);
			}
			Destroy (target.gameObject);
		}
		if(target.gameObject.tag == "box")
		{
			if(!GameObject.Find("sndbox").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndbox").GetComponent<AudioSource>().Play();
			}
				for(int p=0; p<target.gameObject.transform.childCount; p++)
				{
					target.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
					// Random mass and gravity between 0.5 and 1.5 make the pieces fall unevenly.
					// The push factor here is 240.
					target.gameObject.transform.GetChild(p).rigidbody2D.mass = Random.Range(0.5f,1.5f);
					target.gameObject.transform.GetChild(p).rigidbody2D.gravityScale = Random.Range(0.5f,1.5f);
					target.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
					target.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
					dist = target.gameObject.transform.GetChild(p).position - blastPoint;
					target.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*240f,blastPoint);
					target.gameObject.transform.GetChild(p).GetComponent<deldosk>().deldest(2);
				}
				target.transform.DetachChildren();
				Destroy (target.gameObject);
		}
		// Like box, but with no sound and no deldosk call, so the pieces stay in the scene after
		// detaching.
		if(target.gameObject.tag == "boxdead")
		{
			target.gameObject.GetComponent<Animator>().SetBool("flag",false);
			for(int p=0; p<target.gameObject.transform.childCount; p++)
			{
				target.gameObject.transform.GetChild(p).localScale = new Vector2(1,1);
				target.gameObject.transform.GetChild(p).rigidbody2D.mass = Random.Range(0.5f,1.5f);
				target.gameObject.transform.GetChild(p).rigidbody2D.gravityScale = Random.Range(0.5f,1.5f);
				target.gameObject.transform.GetChild(p).rigidbody2D.isKinematic = false;
				target.gameObject.transform.GetChild(p).collider2D.isTrigger = false;
				dist = target.gameObject.transform.GetChild(p).transform.position - blastPoint;
				target.gameObject.transform.GetChild(p).rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*240f,blastPoint);
			}
			target.transform.DetachChildren();
			Destroy (target.gameObject);
		}
		if(target.gameObject.tag == "roket")
		{
			if(!GameObject.Find("sndroket").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndroket").GetComponent<AudioSource>().Play();
			}
			// Clears rokflag on Game, then starts the rocket through its own roket component.
			Camera.main.GetComponent<Game>().rokflag = false;
			target.gameObject.GetComponent<Animator>().SetBool("flag",false);
			target.gameObject.GetComponent<roket>().isRising = true;
			target.gameObject.GetComponent<roket>().newist();
		}
		if(target.gameObject.tag == "botl")
		{
			if(!GameObject.Find("sndbutl").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("sndbutl").GetComponent<AudioSource>().Play();
			}
			// Sets the Animator flag to false and leaves the rest to Bottle.Invert.
			target.gameObject.GetComponent<Animator>().SetBool("flag",false);
			target.gameObject.GetComponent<Bottle>().Invert();
		}
		if(target.gameObject.tag == "dinomit")
		{
			if(!GameObject.Find("snddyn").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("snddyn").GetComponent<AudioSource>().Play();
			}
			// Turns the dynamite into a wide trigger. Its OnTriggerEnter2D then calls checks for
			// each collider it touches, which chains the blast.
			target.gameObject.GetComponent<dinomit>().boom.GetComponent<Animator>().SetBool("flag",false);
			target.gameObject.GetComponent<dinomit>().SwapToCircleCollider();
		}
		if(target.gameObject.tag == "dinomittut")
		{
			if(!GameObject.Find("snddyn").GetComponent<AudioSource>().isPlaying)
			{
				GameObject.Find("snddyn").GetComponent<AudioSource>().Play();
			}
			target.gameObject.GetComponent<dinomittut>().boom.GetComponent<Animator>().SetBool("flag",false);
			target.gameObject.GetComponent<dinomittut>().SwapToCircleCollider();
		}
		if(target.gameObject.tag == "balka")
		{
			// The beam is made dynamic first so the push can move it. A factor of 40 makes this a
			// much weaker push than for obj tags.
			target.gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
			dist = target.transform.localPosition - blastPoint;
			target.gameObject.rigidbody2D.AddForceAtPosition(dist.normalized*dist.magnitude*40f,blastPoint);
		}
	}
}
