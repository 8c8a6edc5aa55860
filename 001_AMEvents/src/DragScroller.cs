/*
 * Arranges the item sprites on a flattened ring around this object and turns the ring one slot per
 * arrow click or horizontal drag. Start computes the ring points, spawns one copy of the sprite
 * prefab per item, places the arrows beside the front item and sizes the collider. A turn tweens
 * each sprite to a neighbouring point. Two chained 0.1 s timer tweens then shift the objects array
 * so objects[i] again stands on points[i], restore draw order and clear is_in_move, which blocks
 * new turns until then.
 */
using UnityEngine;


public class DragScroller : MonoBehaviour
	{
	public Sprite[] items;
	/// <summary>
	/// Between turns objects[i] stands on points[i]; index 0 is the front, lowest slot.
	/// </summary>
	GameObject[] objects;
	public Vector2[] points;
	public GameObject leftarrow;
	public GameObject rightarrow;

	bool is_in_move;
	bool is_next_button_pressed = true;
	/// <summary>
	/// 1-based number of the front item, wrapping between 1 and items.Length.
	/// </summary>
	public int current_item_number = 1;

	public float inited_picture_scale = 1.0f;

	public float Radius = 2.0f;
	public float Circle_shrink = 0.1f;
	public float Min_alpha_value = 0.5f;
	public float Min_scale_value = 0.3f;

	public GameObject sprite;

	Vector2 initial_position;

	public bool is_touchable = true;

	void Start ()
		{
		initial_position = new Vector2 ();

		points = new Vector2[items.Length];
		objects = new GameObject[items.Length];

		fill_points_array_and_shrink ();

		put_sprites_to_points ();

		locate_arrows ();

		resize_scroller_collider ();

		leftarrow.GetComponent<MButton>().onClick = delegate(MButton obj) {
			left_arrow_onclick_handler ();
		};
		rightarrow.GetComponent<MButton>().onClick = delegate(MButton obj) {
			right_arrow_onclick_handler ();
		};
		}

	void left_arrow_onclick_handler()
		{
		// Direction changes only when idle, so a click mid-turn cannot flip the direction that
		// objects_change_number later applies to that turn.
		if (!is_in_move) is_next_button_pressed = false;
		move_to_other_mode();
		}

	void right_arrow_onclick_handler()
		{
		if (!is_in_move) is_next_button_pressed = true;
		move_to_other_mode();
		}

	void fill_points_array_and_shrink()
		{
		for (var i = 0; i<items.Length; i++)
			{
			var pos = gameObject.transform.position;


			// Point 0 is straight below the centre and the rest follow counterclockwise, with y
			// flattened by Circle_shrink. With Radius 2 and shrink 0.1, four items give offsets
			// (0,-0.2), (2,0), (0,0.2), (-2,0).
			points [i] = new Vector2 (pos.x + Radius * Mathf.Cos (-Mathf.PI/2.0f + 2 * Mathf.PI * i/items.Length),
				pos.y + Radius * Mathf.Sin (-Mathf.PI / 2.0f + 2 * Mathf.PI * i / items.Length)* Circle_shrink);
			}
		}

	void put_sprites_to_points()
		{
		for (int i = 0; i<items.Length; i++)
			{
			var new_object = Instantiate (sprite) as GameObject;
			new_object.transform.parent = gameObject.transform;
			new_object.GetComponent<SpriteRenderer> ().sprite = items [i];
			new_object.transform.position = new Vector3 (points [i].x, points [i].y, new_object.transform.position.z);

			new_object.GetComponent<MSprite> ().alpha = y_to_alpha (points [i].y);

			var scale_value = y_to_scale (points [i].y);

			new_object.GetComponent<MSprite> ().scaleY = scale_value;
			new_object.GetComponent<MSprite> ().scaleX = scale_value;

			objects [i] = new_object;
			}

		objects_change_layer_order();
		}

	float y_to_alpha(float pos_y)
		{
		var pos = gameObject.transform.position;

		// Linear in y, from 1 at the ring's bottom to Min_alpha_value at its top. With the
		// defaults, centre-0.2 gives 1, the centre gives 0.75 and centre+0.2 gives 0.5.
		return Min_alpha_value + (1.0f - Min_alpha_value) * ((-(pos_y - pos.y) + Radius * Circle_shrink)/(2.0f * Radius * Circle_shrink));
		}

	float y_to_scale(float pos_y)
		{

		var pos = gameObject.transform.position;

		return (Min_scale_value + (1.0f - Min_scale_value) * ((-(pos_y - pos.y) + Radius* Circle_shrink) / (2.0f* Radius* Circle_shrink)))*inited_picture_scale;
		}

	void locate_arrows()
		{
		MSprite left_arrow_sprite = leftarrow.GetComponent<MSprite>();

		// Uses objects[0], the front sprite, so it must run after put_sprites_to_points.
		var y = objects[0].transform.position.y;
		rightarrow.GetComponent<MSprite>().y = y;
		left_arrow_sprite.y = y;

		leftarrow.GetComponent<MSprite>().x = objects[0].transform.position.x - (Radius + leftarrow.GetComponent<MSprite>().width/2.0f + objects[0].GetComponent<MSprite>().width/2.0f);
		rightarrow.GetComponent<MSprite>().x = objects[0].transform.position.x + Radius + rightarrow.GetComponent<MSprite>().width/2.0f + objects[0].GetComponent<MSprite>().width/2.0f;
		}



	void move_to_other_mode()
		{
		if (is_in_move)
			{
			return;
			}
		is_in_move = true;


		// Recomputed from the current transform, so a moved scroller turns around its new centre.
		fill_points_array_and_shrink();



		if (is_next_button_pressed)
			{
			if (current_item_number != items.Length)
				current_item_number = current_item_number + 1;
			else
				current_item_number = 1;
			}
		else
			{
			if (current_item_number != 1)
				current_item_number = current_item_number - 1;
			else
				current_item_number = items.Length;
			}


		for (int i = 0; i<items.Length; i++)
			{
			int transition = 0;
			if (is_next_button_pressed)
				{
				// Forward, the last sprite wraps to slot 0; backward, sprite 0 wraps to the last
				// slot.
				transition = i < items.Length - 1 ? (i + 1) : 0;
				}
			else
				{
				transition = i > 0 ? (i - 1) : (items.Length - 1);
				}

			objects[i].renderer.sortingOrder = i;

			iTween.MoveTo(objects[i],  iTween.Hash("position", new Vector3 (points[transition].x, points[transition].y, 0) ,"time" , 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ScaleTo(objects[i],  iTween.Hash("scale", new Vector3 (y_to_scale(points[transition].y), y_to_scale(points[transition].y), 0) ,"time" , 0.2f, "easetype", iTween.EaseType.linear));
			iTween.ColorTo(objects[i],  iTween.Hash("a", y_to_alpha(points[transition].y) ,"time" , 0.2f, "easetype", iTween.EaseType.linear));


			}

		var pos = gameObject.transform.position;

		// Moving this object to its own position only serves as a 0.1 s timer that then calls
		// middle_move_complete.
		var hsh = iTween.Hash("position",pos,"time",0.1f,"oncomplete","middle_move_complete","oncompletetarget",gameObject);
		iTween.MoveTo(this.gameObject, hsh);
		}

	void middle_move_complete()
		{
		// Runs halfway through the 0.2 s sprite tweens. It only reorders references, so the
		// running tweens still finish on their targets.
		objects_change_number();
		objects_change_layer_order();

		var pos = gameObject.transform.position;
		var hsh = iTween.Hash("position",pos,"time",0.1f,"oncomplete","move_complete","oncompletetarget",gameObject);
		iTween.MoveTo(this.gameObject, hsh);
		}

	void move_complete()
		{
		is_in_move = false;
		}



	void objects_change_number()
		{
		GameObject transition_object = null;

		if (is_next_button_pressed)
			{
			// Matches the tweens: forward, [a,b,c] becomes [c,a,b]; backward, it becomes [b,c,a].
			transition_object = objects[items.Length - 1];
			for (int i = items.Length - 2; i >= 0; i--)
				{
				objects [i + 1] = objects [i];
				}
			objects [0] = transition_object;
			}
		else
			{
			transition_object = objects[0];
			for (int i = 1; i < items.Length; i++)
				{
				objects [i - 1] = objects [i];
				}
			objects[items.Length - 1] = transition_object;
			}
		}

	void objects_change_layer_order()
		{
		for (int i = 0; i<items.Length; i++)
			{
			// Order falls with distance from index items.Length/2+1: five items give 3,2,1,0,1, so
			// the front sprite draws on top.
			objects [i].renderer.sortingOrder = Mathf.Abs((items.Length / 2 + 1) - i);
			objects [i].renderer.sortingLayerName = "ui";
			}
		}

	void resize_scroller_collider()
		{
		gameObject.GetComponent<BoxCollider2D> ().size = new Vector2 (rightarrow.transform.position.x - leftarrow.transform.position.x - leftarrow.GetComponent<MSprite>().width, leftarrow.GetComponent<MSprite>().height);
		gameObject.GetComponent<BoxCollider2D> ().center = new Vector2 (0.0f, rightarrow.transform.position.y - gameObject.transform.position.y);


		}


	void OnMouseDown()
		{
		if (!is_touchable)
			return;

		initial_position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
		}


	void OnMouseDrag()
		{

		if (!is_touchable)
			return;

		var temp_position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);

		// Pixel thresholds apply to the whole drag vector: over 150 rightward steps forward, over
		// 100 leftward steps back. Resetting the origin lets one long drag step repeatedly.
		if ((temp_position - initial_position).magnitude > 150.0f)
			{
			if ((temp_position - initial_position).x > 0.0f)
				{
				right_arrow_onclick_handler();
				initial_position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				}

			}
		if ((temp_position - initial_position).magnitude > 100.0f)
			{
			if ((temp_position - initial_position).x < 0.0f)
				{
				left_arrow_onclick_handler();
				initial_position = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
				}

			}
		}

	void OnMouseUp()
		{
		if (!is_touchable)
			return;
		}

	// Update is called once per frame
	void Update () {
	
		}
	}
