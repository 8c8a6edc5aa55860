/*
 * Uses the same arming, stop and fuse handling as boom, but never touches the Game counters. del
 * only destroys it, a bottle hit leaves it in place, and triggers go to check.checks with a
 * position instead of a transform.
 */
using UnityEngine;

public class boombtut : MonoBehaviour {
	bool armed;
	Vector2 dist;
	float win = 0.2f;
	public bool flag = true;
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
			// Unlike boom, expiry does not freeze the body; it only hides the children and clears
			// the Animator flag.
			if(fuseTime <= 0)
			{
				for(int i = 0; i<gameObject.transform.childCount; i++)
				{
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
				}
				st();
			}
		}
	}
	void st()
	{
		gameObject.GetComponent<Animator>().SetBool("flag", false);
	}
	
	void newpol()
	{
		Destroy (gameObject.GetComponent<PolygonCollider2D>());
		rigidbody2D.gravityScale = 0;
		// Plays "bds" without checking isPlaying, so a clip that is already running restarts.
		GameObject.Find ("bds").GetComponent<AudioSource> ().Play ();
		gameObject.AddComponent<CircleCollider2D> ();
		gameObject.GetComponent<CircleCollider2D> ().isTrigger = true;
		gameObject.GetComponent<CircleCollider2D> ().radius = 2.5f;
		gameObject.GetComponent<CircleCollider2D> ().sharedMaterial = Resources.Load<PhysicsMaterial2D>("material/boom");
	}
	
	void del()
	{
		Destroy (gameObject);
	}
	void fb()
	{
		armed = true;
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		check.checks (other, transform.position);
	}
	void OnCollisionEnter2D(Collision2D collision)
	{
		if(!GameObject.Find("prig").GetComponent<AudioSource>().isPlaying)
        {
            GameObject.Find("prig").GetComponent<AudioSource>().Play();
        }
		if(collision.gameObject.tag=="botl")
		{
			GameObject.Find ("sndbutl").GetComponent<AudioSource> ().Play ();
			armed = true;
			// With armed true and fuseTime at -1, the next Update takes the expiry branch, which
			// hides the children and clears the Animator flag.
			fuseTime = -1f;
			rigidbody2D.fixedAngle = true;
			rigidbody2D.isKinematic = true;
			rigidbody2D.gravityScale = 0;
			rigidbody2D.velocity = Vector2.zero;
			collision.gameObject.GetComponent<Animator>().SetBool("flag", false);
			collision.gameObject.GetComponent<Bottle>().Invert();
		}
	}
}
