/*
 * Aims, charges and launches the player's bomb from mouse input while the game is not paused. A
 * press on an object tagged knopka marks the click as a pause-button click. A hold otherwise turns
 * the hero toward the cursor and shows power on the slider and sprite. Release sets shotReady and
 * clears countflag. Hold and release act only while Game's countflag is set and countbomb is
 * non-zero. newbomb spawns a bomb from the stored direction dist2 and power pow.
 */
using UnityEngine;

public class hero : MonoBehaviour {
	public Sprite[] PowerSprites;
	public Sprite[] sp_tension;
	private Vector3 mousepos;
	private Vector3 mousepos2;
	private Vector3 dist;
	private Vector3 dist2;
	float angle;
	float angle2;
	private Vector2 force;
	
	private float powerValue; //вычисленная сила
	private float pow;
	public GameObject Aim;
	public GameObject SpawnPoint;
	public GameObject bomb;
	public MSlider slid;
	public bool shotReady;
	bool mouseOnPause;
	GameObject thrownBomb;
	void Awake()
	{
		slid.DefaultValue=0.0001f;
	}
	void Start () {
		slid.GetComponent<SpriteRenderer>().enabled = false;
		slid.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
	}
	
	void Update () {
		if(!MApplication.instance.pause)
		{
		if(Input.GetMouseButtonDown(0))
		{
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin,ray.direction);
			if(hit.collider!=null)
			{
				if(hit.collider.gameObject.tag == "knopka")
				{
					mouseOnPause=true;
					// Both paths return on the press frame, so aiming starts on the next frame of
					// the hold.
					return;
				}
			}
			mouseOnPause=false;
			return;
		}
		if(Input.GetMouseButton(0))
		{
			if(Camera.main.GetComponent<Game>().countflag)
			{
				if(Camera.main.GetComponent<Game>().countbomb!=0)
				{
					if(!mouseOnPause)
					{
					slid.GetComponent<SpriteRenderer>().enabled = true;
					slid.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					mousepos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					mousepos.z=0;
					dist = mousepos - transform.position;
					dist.Normalize();
					angle = Mathf.Atan2(dist.y,dist.x);
					angle *= Mathf.Rad2Deg;
					// Rotation and the launch direction dist2 update only between -35 and 60
					// degrees. Outside that range the hero keeps its last aim, but power still
					// follows the cursor.
					if(angle>-35 && angle < 60 )
					 {
					
					
					mousepos2 = Camera.main.ScreenToWorldPoint(Input.mousePosition);
					mousepos2.z=0;
					dist2 = mousepos2 - transform.position;
					dist2.Normalize();
					angle2 = Mathf.Atan2(dist.y,dist.x);
					angle2 *= Mathf.Rad2Deg;
					transform.localScale = new Vector2(1,1);
					Aim.transform.localScale = new Vector2(1,1);
					Aim.transform.localPosition = new Vector3(0,0,0);
					transform.eulerAngles= new Vector3(0,0,angle);
					 }
					
					powerValue=Vector3.Distance(transform.position,mousepos);
					// Power is cursor distance as a fraction of the view height, times 1.5, with a
					// floor of 0.2. For example, distance 4 with height 10 gives 0.6. The slider
					// is capped at 1, but pow is not.
					pow=(powerValue/MApplication.instance.worldViewArea.height)*1.5f;
					if(pow < 0.2f)
					{
						pow = 0.2f;
					}
					if(pow >= 1)
					{
						slid.value=1;
					}
					else
					{
						slid.value=pow;
					}
					// The sprite is chosen by quarter, so 0.6 picks PowerSprites[2]. At pow 1 or
					// above no branch matches and the sprite stays as it was.
					if(pow >=0 && pow < 0.25f)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = PowerSprites[0];
					}
					if(pow >=0.25f && pow < 0.5f)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = PowerSprites[1];
					}
					if(pow >=0.5f && pow < 0.75f)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = PowerSprites[2];
					}
					if(pow >=0.75f && pow < 1)
					{
						gameObject.GetComponent<SpriteRenderer>().sprite = PowerSprites[3];
					}
				}
					
				}
			}
		}
		if(Input.GetMouseButtonUp(0))
		{
			if(!mouseOnPause)
			{
			
			if(Camera.main.GetComponent<Game>().countflag)
			{
				if(Camera.main.GetComponent<Game>().countbomb!=0)
				{
					// Clearing countflag below stops aiming and releasing until it is set again,
					// for example by exit.sec.
					shotReady = true;
					GameObject.Find("pletka").GetComponent<AudioSource>().Play();
					slid.GetComponent<SpriteRenderer>().enabled = false;
					slid.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
			
					Camera.main.GetComponent<Game>().countflag = false;
				}
			}
			}
		}
		}
	}
	public void newbomb()
	{
		thrownBomb = Instantiate (bomb) as GameObject;
			thrownBomb.transform.localPosition = SpawnPoint.transform.position;
			thrownBomb.transform.eulerAngles = SpawnPoint.transform.eulerAngles;
		// dist2 stays at zero if no aim was ever taken. A zero x is replaced by a small diagonal.
		if(dist2.x == 0)
		{
			dist2 = new Vector3(0.1f,0.1f,0);
		}
		// dist2 is normalised, so the force is power times 1500 along the aim; pow 0.6 along (1,0)
		// gives (900,0).
		force = dist2*pow*1500;

		thrownBomb.rigidbody2D.AddForce(force);
	}
}
