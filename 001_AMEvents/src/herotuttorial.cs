/*
 * Tutorial version of hero that aims at the tutorial's hand object instead of the mouse. While the
 * tutorial's flag is set it turns toward the hand and updates power, slider and sprite each frame.
 * When flag1 is set it plays the throw sound, sets shotReady and clears both flags. newbomb
 * parents the bomb under the tutorial object.
 */
using UnityEngine;

public class herotuttorial : MonoBehaviour {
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
	public GameObject tutorial1;
	private bool mouseOnPause;
	private GameObject thrownBomb;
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
		if(tutorial1.GetComponent<tutorial>().flag)
		{
			mouseOnPause=false;
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit = Physics2D.Raycast(ray.origin,ray.direction);
			if(hit.collider!=null)
			{
				// This checks the name, not the tag as hero does. The early return skips the rest
				// of the frame.
				if(hit.collider.gameObject.name == "knopka")
				{
					mouseOnPause=true;
					return;
				}
			}
			if(!mouseOnPause)
			{	
			slid.GetComponent<SpriteRenderer>().enabled = true;
					slid.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
					// The hand's position takes the place of the cursor, and no angle limit
					// applies.
					mousepos = tutorial1.GetComponent<tutorial>().hand.transform.position;
					mousepos.z=0;
					dist = mousepos - transform.position;
					dist.Normalize();
					angle = Mathf.Atan2(dist.y,dist.x);
					angle *= Mathf.Rad2Deg;
					transform.localScale = new Vector2(1,1);
					Aim.transform.localScale = new Vector2(1,1);
					Aim.transform.localPosition = new Vector3(0,0,0);
					transform.eulerAngles= new Vector3(0,0,angle);
					
					powerValue=Vector3.Distance(transform.position,mousepos);
					// Same power formula and 0.2 floor as hero.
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
		if(tutorial1.GetComponent<tutorial>().flag1)
		{
			
			// mouseOnPause keeps the value from the last frame in which flag was set.
			if(!mouseOnPause)
			{
			
			
					GameObject.Find("pletka").GetComponent<AudioSource>().Play();
					shotReady = true;
			
			
					slid.GetComponent<SpriteRenderer>().enabled = false;
					slid.transform.GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
					// Clearing both flags ends aiming and lets this throw branch run only once.
					tutorial1.GetComponent<tutorial>().flag1 = false;
					tutorial1.GetComponent<tutorial>().flag = false;
			}
		}
		}
	}
	public void newbomb()
	{
		thrownBomb = Instantiate (bomb) as GameObject;
			thrownBomb.transform.position = SpawnPoint.transform.position;
		thrownBomb.transform.eulerAngles = SpawnPoint.transform.eulerAngles;
		thrownBomb.transform.parent = tutorial1.transform;
			
		// Uses dist, the normalised direction to the hand, because this class never sets dist2.
		if(dist.x == 0)
		{
			dist = new Vector3(0.1f,0.1f,0);
		}
		force = dist*pow*1500;

		thrownBomb.rigidbody2D.AddForce(force);
	}
}
