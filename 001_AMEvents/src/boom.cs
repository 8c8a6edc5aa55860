/*
 * Drives a thrown bomb. It is armed 0.1 s after Start, then hides its children and clears the
 * Animator flag once it stops moving sideways or its 4 s fuse runs out. Hitting an object tagged
 * "botl" breaks that Bottle and removes the bomb at once. Otherwise del fades it and, when
 * Game.rokflag allows, decrements Game.countbomb, sets countflag and destroys it; if rokflag is
 * false, Update finishes that step later.
 */
using UnityEngine;

public class boom : MonoBehaviour {
	bool armed;
	Vector2 dist;
	bool spent;
	float win = 0.2f;
	public bool flag = true, rokflag = true;
	float fuseTime = 4f;

	// Use this for initialization
	void Awake () {
	
	}

	void Start () {
		Invoke ("fb", 0.1f);
	}
	// Update is called once per frame
	void Update () {
		if (armed) {
			// The test is exact: only a body whose horizontal speed is exactly 0 counts as
			// stopped.
			if(gameObject.GetComponent <Rigidbody2D>().velocity.x == 0)
			{
				for(int i = 0; i<gameObject.transform.childCount; i++)
				{
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
				}
				st();
			}
			if(fuseTime >= 0)
				fuseTime -= Time.deltaTime;
			if(fuseTime <= 0)
			{
				rigidbody2D.velocity = Vector2.zero;
				rigidbody2D.gravityScale = 0;
				rigidbody2D.fixedAngle = true;
				for(int i = 0; i<gameObject.transform.childCount; i++)
				{
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
				}
				st();
			}
		}
		// spent is set only by del, so this branch completes a deferred removal once rokflag turns
		// true.
		if (spent && Camera.main.GetComponent<Game>().rokflag) {
			Camera.main.GetComponent<Game>().countflag = true;
			Camera.main.GetComponent<Game>().countbomb--;
			Destroy (gameObject);
		}
	}
	void st()
	{
		gameObject.GetComponent<Animator>().SetBool("flag", false);
	}

	void newpol()
	{
		gameObject.tag = "bomb";
		Destroy (gameObject.GetComponent<PolygonCollider2D>());
		if(!GameObject.Find("bds").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("bds").GetComponent<AudioSource>().Play();
        }
		rigidbody2D.gravityScale = 0;
		// The trigger circle of radius 2.5 replaces the polygon shape, so the blast area is a
		// circle reported through OnTriggerEnter2D.
		gameObject.AddComponent<CircleCollider2D> ();
		gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
		gameObject.GetComponent<CircleCollider2D> ().radius = 2.5f;
		gameObject.GetComponent<CircleCollider2D> ().sharedMaterial = Resources.Load<PhysicsMaterial2D>("material/boom");
	}

	void del()
	{
		LeanTween.alpha (gameObject, 0, 0.1f);
		spent = true;
		if (Camera.main.GetComponent<Game> ().rokflag) {
			Camera.main.GetComponent<Game> ().countbomb--;
			Camera.main.GetComponent<Game> ().countflag = true;
			Destroy (gameObject);
		}
	}
	void fb()
	{
		armed = true;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		check.proverka (other, transform);
	}
	/// <summary>
	/// The "prig" sound plays on every collision unless it is already playing, and only "botl" hits
	/// go further.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(!GameObject.Find("prig").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("prig").GetComponent<AudioSource>().Play();
        }
		if(collision.gameObject.tag=="botl")
		{
			if(!GameObject.Find ("sndbutl").GetComponent<AudioSource>().isPlaying)
            {
                GameObject.Find ("sndbutl").GetComponent<AudioSource> ().Play ();
            }
			armed = true;
			fuseTime = -1f;
			rigidbody2D.fixedAngle = true;
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
			rigidbody2D.velocity = Vector2.zero;
			collision.gameObject.GetComponent<Animator>().SetBool("flag", false);
			collision.gameObject.GetComponent<Bottle>().Invert();
			Camera.main.GetComponent<Game> ().countflag = true;
			Camera.main.GetComponent<Game>().countbomb--;
			Destroy(gameObject);
		}
	}
}
