/*
 * Builds a three-part button: left, center and right sprites are cut from one texture, and the
 * center is stretched to a requested world width. Awake sizes and layers the parts, sets the
 * default label and fits the BoxCollider2D around all three. Setting Text later re-runs the text
 * fit, and setting centerWidth re-runs the layout.
 */
using UnityEngine;

public class WideBtn : MButton {
	public SpriteRenderer Left, Right, Center;
	public MLabel TextLbl;
	public int sortingorder;
	private string _Text;
	public Sprite Wide;
	public string layer = "ui";
	public string DefaultText = "Text";
	private float _centerWidth = 1;
	public float defaultWidth = -1;

    public string Text
    {
        get
        {
            return _Text;
        }
        set
        {
            _Text = value;
            SetText();
        }
    }

    public float centerWidth
    {
        get { return _centerWidth; }
        set
        {
            _centerWidth = value;
            SetWidth();
        }
    }

	void Awake () {
        if (defaultWidth >= 0)
        {
            _centerWidth = defaultWidth;
        }
        if (Wide != null)
        {
            // Integer division cuts three equal columns. A 300-pixel texture gives left 0–100,
            // center 100–200 and right 200–300. With 301 pixels the last pixel column is left out.
            Left.sprite = Sprite.Create(Wide.texture, new Rect(0, 0, Wide.texture.width / 3, Wide.texture.height), new Vector2(.5f, .5f));
            Right.sprite = Sprite.Create(Wide.texture, new Rect(Wide.texture.width * 2 / 3, 0, Wide.texture.width / 3, Wide.texture.height), new Vector2(.5f, .5f));
            Center.sprite = Sprite.Create(Wide.texture, new Rect(Wide.texture.width * 1 / 3, 0, Wide.texture.width / 3, Wide.texture.height), new Vector2(.5f, .5f));
        }
        SetWidth();
        Left.sortingLayerName = layer; Right.sortingLayerName = layer; Center.sortingLayerName = layer; TextLbl.renderer.sortingLayerName = layer;
        Left.sortingOrder = sortingorder; Right.sortingOrder = sortingorder; Center.sortingOrder = sortingorder; TextLbl.renderer.sortingOrder = sortingorder + 1;
        Text = DefaultText;
		
		BoxCollider2D c = gameObject.GetComponent<BoxCollider2D> ();
		// Bounds are in world units while the collider size is local, hence the division by the
		// object's scale.
		c.size = new Vector2 ((Center.bounds.size.x + Left.bounds.size.x +
							Right.bounds.size.x) / transform.localScale.x, 
							Center.bounds.size.y / transform.localScale.y);
		baseScale = new Vector2 (transform.localScale.x, transform.localScale.y);
	}

    private void Start()
    {

    }


    private void SetWidth()
    {
        // centerWidth is in world units: with Center 2 wide and centerWidth 4, scale is 2 and
        // Center's x scale doubles.
        float scale = _centerWidth / Center.bounds.size.x;
        Vector3 tmpCenter = Center.transform.localScale;
        tmpCenter.x *= scale;
        Center.transform.localScale = tmpCenter;

        Center.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        // Side pieces sit just outside the center's edges, and the world offset is divided by this
        // object's x scale to give a local position.
        Left.transform.localPosition = new Vector3((-Center.bounds.extents.x - Left.bounds.extents.x) / transform.localScale.x, 0.0f, 0.0f);
        Right.transform.localPosition = new Vector3((Center.bounds.extents.x + Right.bounds.extents.x) / transform.localScale.x, 0.0f, 0.0f);
    }
    private void SetText()
    {
        TextLbl.text = _Text;
        ScaleText();
    }

    private void ScaleText()
    {
        float scale = 1;

        if (TextLbl.height > Center.bounds.size.y * 0.9f)
        {
            scale = Center.bounds.size.y * 0.9f / TextLbl.height;
        }

        if (TextLbl.width * scale > Center.bounds.size.x + Left.bounds.size.x * 0.9f)
        {
            scale = (Center.bounds.size.x + Left.bounds.size.x * 0.9f) / TextLbl.width;
        }

        // scale never exceeds 1, so each Text assignment keeps or shrinks the current textSize and
        // never enlarges it.
        TextLbl.textSize = TextLbl.textSize * scale;
    }
	// Update is called once per frame
	void Update () {
	
	}
}
