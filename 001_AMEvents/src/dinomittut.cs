/*
 * Tutorial dynamite. Once triggered it becomes a 3.5-radius trigger that blasts entering
 * colliders. After 0.1 s it fades, removes the trigger and boom, and destroys block 2 s later. The
 * dynamite object itself is not destroyed here.
 */
using UnityEngine;

public class dinomittut : MonoBehaviour {
	public GameObject boom;
	public GameObject block;
	bool flag;
	private bool f = true;
	void Start () {
	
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
		// The blast window is 0.1 s, shorter than the 0.5 s used by dinomit.
		Invoke("del",0.1f);
		}
	}
	void del()
	{
		LeanTween.alpha(gameObject, 0, 0.1f);
		Destroy (gameObject.GetComponent<CircleCollider2D>());
		Destroy (boom);
		flag = true;
		if(flag)
		{
			Invoke("del1",2.0f);
		}
	}
	void OnTriggerEnter2D(Collider2D other)
	{
		check.checks(other,transform.position);
	}
	void del1()
	{
		Destroy (block);
	}
}
