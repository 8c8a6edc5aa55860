/*
 * Level button with three star sprites. SetStars enables the first max star components, while
 * Start shows or hides every star renderer according to MApplication.instance.useStars.
 */
using UnityEngine;


public class MLevelButton : MButton
	{
	public BoxCollider2D collider;

	public MStar[] stars = new MStar[3];

	public Sprite loadingSprite;

	public override void Start ()
		{
		base.Start ();
		showStar ();
		}
	
	public void SetStars(int max)
		{

		for (int i = 0; i < stars.Length; i++) {
			stars[i].enabled = i < max;
		}
		}

	void showStar()
		{
		if(MApplication.instance.useStars)
			{
			for (int i = 0; i < stars.Length; i++) 
				{
				stars[i].renderer.enabled = true;
				}
			}
		else
			{
			for (int i = 0; i < stars.Length; i++) 
				{
				stars[i].renderer.enabled = false;
				}
			}
		}
	}
