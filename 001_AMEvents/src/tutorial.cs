/*
 * Popup that plays a looping hint for levels 1, 6, 10 and 15, where the level is currentLevel + 1.
 * InitGui activates that level's zone, spawns its props and starts a hand sprite moving. Update
 * watches the hand's x position to stop it twice and swap its sprite. After each stop, Invoke
 * calls tap to set the next move or tap1 to hide the hand. Then again respawns the props and
 * resets the flags, so the cycle repeats. While the popup is open, the Game's countflag stays
 * false; resume or back sets the Game flags again and destroys the popup.
 */
using UnityEngine;

public class tutorial : MPopup {


	/// <summary>
	/// The bounds of this object's sprite set where InitGui places the exit button.
	/// </summary>
	public GameObject PodObject;
	public GameObject exit;
	public GameObject hand;
	public GameObject PumPrefab;
	public GameObject botl;
	public GameObject telo;
	/// <summary>
	/// Index 0 is shown when the hand starts or reaches its second stop, and index 1 at its first
	/// stop; the array needs at least two entries.
	/// </summary>
	public Sprite[] Sprites ;

	/// <summary>
	/// Set true at the first stop and cleared by again; levels 10 and 15 also clear it at the
	/// second stop.
	/// </summary>
	public bool flag=false;
	public bool flag1=false;

	/// <summary>
	/// The props spawned most recently; each new spawn overwrites these references.
	/// </summary>
	private GameObject p,p1;
	public GameObject Zone1,Zone2,Zone3,Zone4;
	public GameObject beton;
	public GameObject block,block2;

	/// <summary>
	/// Static, so all instances share it: true from InitGui until a tutorial popup is destroyed.
	/// </summary>
	public static bool shown=false;
	/// <summary>
	/// f guards the first stop and f1 the second, so each stop runs once per cycle; again sets both
	/// back to true.
	/// </summary>
	private bool f=true;
	private bool f1=true;
	/// <summary>
	/// Tracked z rotation of telo, changed by 0.3 each frame in Update.
	/// </summary>
	private float z;



	// Use this for initialization
	void Start () {
	
	}
	
	protected override void InitGui()
	{
		base.InitGui();
		// Restores normal time so the hand's physics motion and the Invoke timers run while the
		// popup is open.
		Time.timeScale=1;

		// Uses the sprite's local bounds; for example, bounds.max of (3, 2) puts the exit button
		// at (2.555, 2.935, -2).
		exit.transform.position=new Vector3( (PodObject.GetComponent<SpriteRenderer>().sprite.bounds.max.x)-0.445f,
		                                    (PodObject.GetComponent<SpriteRenderer>().sprite.bounds.max.y)-0.565f+1.5f,-2);
		// Keeps the Game from counting while the tutorial is shown; resume or back sets it true
		// again.
		Camera.main.GetComponent<Game>().countflag=false;

		// Each branch matches one level number; for any other level no zone is shown and the hand
		// is not set moving.
		if(MApplication.instance.currentLevel+1==1){
			Zone1.SetActive(true);
		p=Instantiate(PumPrefab) as GameObject;
			p.transform.parent=Zone1.transform;
			p.transform.localPosition=new Vector3(4.5f,1.55f,0);
			// The hand moves left at 2 units/s until Update sees x <= -2.
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);

		}
		if(MApplication.instance.currentLevel+1==6){
			Zone2.SetActive(true);
			p=Instantiate(botl) as GameObject;
			p.transform.parent=Zone2.transform;
			p.transform.localPosition=new Vector3(2.2f,1.65f,0);
			p1=Instantiate(beton) as GameObject;
			p1.transform.parent=Zone2.transform;
			p1.transform.localPosition=new Vector3(2.2f,0.4f,0);
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);
		}

		if(MApplication.instance.currentLevel+1==10){
			Zone3.SetActive(true);
			p=Instantiate(block) as GameObject;
			p.transform.parent=Zone3.transform;
			p.transform.localPosition=new Vector3(3.7f,-3.6f,0);
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,-1);
		}

		if(MApplication.instance.currentLevel+1==15){
			Zone4.SetActive(true);
			p=Instantiate(block2) as GameObject;
			p.transform.parent=Zone4.transform;
			p.transform.localPosition=new Vector3(0,0,0);
			// Only level 15 also moves the hand, to (0, -1), before setting it in motion.
			hand.transform.position=new Vector2(0,-1);
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);
		}







		shown=true;

		// onDown only plays a sound; closing happens in onClick.
		resumeBtn.onDown = delegate(MButton a) {
			getSound("DownSnd").play();
		};
		// Resumes paused sounds, turns the Game's flags back on and destroys the popup, which
		// triggers OnDestroy.
		resumeBtn.onClick = delegate(MButton a) {
			getSound("UpSnd").play();
			MSound.resumeAll();
			Camera.main.GetComponent<Game>().countflag=true;
			Camera.main.GetComponent<Game>().oblakoflag=true;
			Destroy(gameObject);
		};
		label.GetComponent<MLabel>().text=Localization.getText("help");
	}

	/// <summary>
	/// Runs however the popup is closed, so shown and the pause state are reset every time.
	/// </summary>
	protected override void OnDestroy()
	{
		base.OnDestroy();
		shown=false;
		MApplication.instance.pause=false;
	}

	protected override void OnBackClick()
	{
		// If the settings panel is open, back only closes that panel and the tutorial stays.
		if (setting.activeSelf==true)
		{
				setting.SetActive(false);
		}else{
			MSound.resumeAll();
			Camera.main.GetComponent<Game>().countflag=true;
			Camera.main.GetComponent<Game>().oblakoflag=true;
			base.OnBackClick();
			Destroy(gameObject);
		}
	}


	
	// Update is called once per frame
	void Update () {

		// First stop: x <= -2, sprite 1, tap after 0.5 s. Second stop: x >= 0.5, sprite 0, tap1
		// after 0.1 s. Otherwise, while z >= 0, z drops by 0.3 per frame.
		if (MApplication.instance.currentLevel+1==1) {
		if (hand.transform.position.x<=-2 && f) {
									
											hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
											hand.GetComponent<SpriteRenderer>().sprite=Sprites[1];
											Invoke("tap",0.5f);
											f=false;
											flag=true;
											
									
					}
					else if(hand.transform.position.x>=0.5f && f1==true){
						hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
						hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
						Invoke("tap1",0.1f);
						f1=false;
						flag1=true;
		// eulerAngles.z is between 0 and 360, so a captured 30 takes about 100 frames of -0.3 to
		// fall below 0.
		z=telo.transform.eulerAngles.z;
					} else if(z>=0){
						z-=0.3f;
						telo.transform.eulerAngles=new Vector3(0,0,z);

					}
					else{
						// Once z is below 0, the rotation is pinned at 0 every frame.
						telo.transform.eulerAngles=new Vector3(0,0,0);
					}
			}



		// Same sequence as level 1.
		if (MApplication.instance.currentLevel+1==6) {
			if (hand.transform.position.x<=-2 && f) {
				
				hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
				hand.GetComponent<SpriteRenderer>().sprite=Sprites[1];
				Invoke("tap",0.5f);
				f=false;
				flag=true;
				
				
			}
				else if(hand.transform.position.x>=0.5f && f1==true){
					hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
					hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
					Invoke("tap1",0.1f);
					f1=false;
					flag1=true;
					z=telo.transform.eulerAngles.z;
				} else if(z>=0){
					z-=0.3f;
					telo.transform.eulerAngles=new Vector3(0,0,z);
					
				}
				else{
					telo.transform.eulerAngles=new Vector3(0,0,0);
				}
		}




		// Here the second stop needs f false, meaning the first stop has happened, and comes at x
		// >= -0.5. After both stops, z rises by 0.3 per frame while z <= 0.
		if (MApplication.instance.currentLevel+1==10) {
			if (hand.transform.position.x<=-2 && f) {
				
				hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
				hand.GetComponent<SpriteRenderer>().sprite=Sprites[1];
				Invoke("tap",0.5f);
				f=false;
				flag=true;
			}
			else if(hand.transform.position.x>=-0.5f && f1==true && f==false){
				
				hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
				hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
				Invoke("tap1",0.1f);
				f1=false;
				flag1=true;
				// At the second stop, levels 10 and 15 also clear flag to mark the first stage as
				// over.
				flag=false;
				z=telo.transform.eulerAngles.z;
				
				}else if(f1==false && f==false){
					if (z<=0) {
				z+=0.3f;
						telo.transform.eulerAngles=new Vector3(0,0,z);
			}else{
				telo.transform.eulerAngles=new Vector3(0,0,0);
			}
					
				}
					
			

		}


		// Like level 10, but the second stop is at x >= -1.7. The rotation step runs whenever
		// neither stop applies, including before the first stop.
		if (MApplication.instance.currentLevel+1==15) {
			if (hand.transform.position.x<=-2 && f) {
				
				hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
				hand.GetComponent<SpriteRenderer>().sprite=Sprites[1];
				Invoke("tap",0.5f);
				f=false;
				flag=true;
			}
			else if(hand.transform.position.x>=-1.7f && f1==true && f==false){
				
				hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0,0);
				hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
				Invoke("tap1",0.1f);
				f1=false;
				flag1=true;
				flag=false;
				z=telo.transform.eulerAngles.z;
				
			}else if (z<=0) {
				z+=0.3f;
				telo.transform.eulerAngles=new Vector3(0,0,z);
			}else{
				telo.transform.eulerAngles=new Vector3(0,0,0);
			}
			
			
		}


	}

	/// <summary>
	/// Runs 0.5 s after the first stop and sends the hand toward the second stop at a velocity set
	/// per level; level 10, for example, uses (1, -1.5).
	/// </summary>
	void tap(){
		if (MApplication.instance.currentLevel+1==1) {
		hand.GetComponent<Rigidbody2D>().velocity=new Vector2(1,0.3f);

		}

		if (MApplication.instance.currentLevel+1==6) {
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(0.5f,0.3f);
			
		}



		if (MApplication.instance.currentLevel+1==10) {
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(1,-1.5f);
		}

		if (MApplication.instance.currentLevel+1==15) {
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(1,0);
		}
	}

	/// <summary>
	/// Hides the hand by clearing its sprite, then schedules again after 6 s for level 10, 7 s for
	/// level 15 and 5 s for any other level.
	/// </summary>
	void tap1(){

		if (MApplication.instance.currentLevel+1==10) {
			hand.GetComponent<SpriteRenderer>().sprite=null;
			Invoke("again",6);
		}else if (MApplication.instance.currentLevel+1==15) {
			hand.GetComponent<SpriteRenderer>().sprite=null;
			Invoke("again",7);
		}else{
		hand.GetComponent<SpriteRenderer>().sprite=null;
		Invoke("again",5);
		}

	}



	/// <summary>
	/// Restarts the hint: spawns a fresh copy of the level's props in its zone, sets sprite 0 and
	/// the leftward velocity, and resets f, f1, flag and flag1 so Update runs both stops again.
	/// </summary>
	void again(){

		if (MApplication.instance.currentLevel+1==1) {
			p=Instantiate(PumPrefab) as GameObject;
			p.transform.parent=Zone1.transform;
			p.transform.localPosition=new Vector3(4.5f,1.55f,0);
			// Unlike InitGui, this moves the hand to the origin, so later cycles start from (0, 0)
			// instead of its scene position.
			hand.transform.position=Vector2.zero;
			hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);
			f=f1=true;
			flag=flag1=false;


		}

		if (MApplication.instance.currentLevel+1==6) {
			
			p=Instantiate(botl) as GameObject;
			p.transform.parent=Zone2.transform;
			p.transform.localPosition=new Vector3(2.2f,1.65f,0);
			p1=Instantiate(beton) as GameObject;
			p1.transform.parent=Zone2.transform;
			p1.transform.localPosition=new Vector3(2.2f,0.4f,0);
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-1,0);

			
			hand.transform.position=Vector2.zero;
			hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);
			f=f1=true;
			flag=flag1=false;
		}

		if (MApplication.instance.currentLevel+1==10) {
			p=Instantiate(block) as GameObject;
			p.transform.parent=Zone3.transform;
			p.transform.localPosition=new Vector3(3.7f,-3.6f,0);
			hand.transform.position=Vector2.zero;
			hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,-1);
			f=f1=true;
			flag=flag1=false;
			
		}

		if (MApplication.instance.currentLevel+1==15) {
			p=Instantiate(block2) as GameObject;
			p.transform.parent=Zone4.transform;
			p.transform.localPosition=new Vector3(0,0,0);
			hand.transform.position=new Vector2(0,-1);
			hand.GetComponent<SpriteRenderer>().sprite=Sprites[0];
			hand.GetComponent<Rigidbody2D>().velocity=new Vector2(-2,0);
			f=f1=true;
			flag=flag1=false;
			
		}



		}
}
