/*
 * Dynamite that holds its block objects kinematic from Start. When checks triggers it, it becomes
 * a 3.5-radius trigger that blasts every collider entering it for half a second, then destroys
 * itself.
 */
using UnityEngine;

public class dinomit : MonoBehaviour {
	public GameObject[] block;
	public GameObject boom;
	/// <summary>
	/// One-shot guard: a second blast on the same dynamite does nothing.
	/// </summary>
	private bool f = true;
	// Use this for initialization
	void Start () {
		if(block.Length != 0)
		{
		for(int i=0;i<block.Length;i++)
			{
				block[i].gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SwapToCircleCollider()
	{
		if(f)
		{
		f = false;
		Destroy (GetComponent<PolygonCollider2D>());
		gameObject.AddComponent <CircleCollider2D>().radius = 3.5f;
		gameObject.GetComponent<CircleCollider2D>().isTrigger = true;
		// Kinematic with no gravity, so the enlarged trigger stays in place for its half second.
		rigidbody2D.isKinematic = true;
		rigidbody2D.fixedAngle = true;
		rigidbody2D.gravityScale = 0;
		Invoke("del",0.5f);
		}
	}
	void del()
	{
		Destroy (gameObject);
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		if(block.Length != 0)
		{
		for(int i=0;i<block.Length;i++)
			{
				// Null entries are skipped because blocks may already be destroyed. Blocks tagged
				// dinomit stay kinematic.
				if(block[i] != null && block[i].gameObject.rigidbody2D.isKinematic)
				{
					if(block[i].gameObject.tag != "dinomit")
					{
						block[i].gameObject.GetComponent<Rigidbody2D>().isKinematic = false;
					}
				}
			}
		}
		
		// Each entering collider goes to checks with this dynamite's position as the blast point,
		// with no line-of-sight test.
		check.checks(other,transform.position);
	}
}
