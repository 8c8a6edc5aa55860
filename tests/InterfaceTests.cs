/*
 * Builds small scenes for the game's interface scripts inside Engine.Load, then drives them with
 * simulated mouse and key input, one Engine.Step at a time or over Engine.Run spans, and asserts
 * on the state that results. The helpers at the top make inactive templates, sprite-backed buttons
 * and pointer gestures. Click and Drag turn a world point into screen space through Camera.main,
 * so each scene sets up its camera with Level.Camera before they are used. Destroyed objects are
 * checked with == null, which the stub's Object operator reports as true once an object is
 * destroyed.
 */
using UnityEngine;
using Xunit;

public class InterfaceTests : SceneTest {
	/// <summary>
	/// Made inactive right after creation so the object serves as a template; the zone test expects
	/// copies of these templates to appear with a "(Clone)" suffix.
	/// </summary>
	static GameObject Prefab(string name) {
		GameObject g = Level.Make(name, 0, 0);
		g.SetActive(false);
		return g;
	}

	/// <summary>
	/// Adds a SpriteRenderer with a blank sprite of w by h; the alignment test takes a 4 by 2
	/// parent made this way as its bounds.
	/// </summary>
	static SpriteRenderer Sr(GameObject g, float w, float h) {
		SpriteRenderer r = g.AddComponent<SpriteRenderer>();
		r.sprite = Level.Blank(w, h);
		return r;
	}

	/// <summary>
	/// The 1 by 1 box collider and sprite are in place before MButton is added, and the button sits
	/// at world (x, y), where Click aims.
	/// </summary>
	static MButton Button(string name, float x, float y, GameObject parent = null) {
		GameObject g = Level.Make(name, x, y, parent);
		g.AddComponent<BoxCollider2D>();
		Sr(g, 1, 1);
		return g.AddComponent<MButton>();
	}

	static void Click(Vector3 p) { Drag(p, 0); }

	/// <summary>
	/// Three frames: a press at the point, a frame still pressed after moving dx along screen x,
	/// then a release; dx 0 makes a plain click.
	/// </summary>
	static void Drag(Vector3 from, float dx) {
		Vector3 p = Camera.main.WorldToScreenPoint(from);
		Input.SetMouse(p, true);
		Engine.Step();
		p.x += dx;
		Input.SetMouse(p, true);
		Engine.Step();
		Input.SetMouse(p, false);
		Engine.Step();
	}

	/// <summary>
	/// Runs 0.3 s more after the gesture, which is the time the carousel tests allow before
	/// checking the item number and positions.
	/// </summary>
	static void Turn(Vector3 p, float dx) {
		Drag(p, dx);
		Engine.Run(0.3f);
	}

	/// <summary>
	/// Passes when the two points are less than 0.01 apart.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) { Assert.True((a - b).magnitude < 0.01f); }

	/// <summary>
	/// Steps at most s * 60 frames and stops as soon as a boombtut exists, so WaitBomb(1.5f) allows
	/// 90 steps; the result is null if none appeared.
	/// </summary>
	static boombtut WaitBomb(float s) {
		for (int i = 0; i < s * 60 && !Object.FindObjectOfType<boombtut>(); i++) Engine.Step();
		return Object.FindObjectOfType<boombtut>();
	}

	// The popup holds its own thrower.
	static tutorial Tutorial(int level) {
		// Every call starts a fresh engine because the tests build several tutorials in a loop;
		// the level is stored minus one, so Tutorial(1) sets currentLevel to 0.
		Engine.Reset();
		MApplication.instance.currentLevel = level - 1;
		tutorial t = null;
		Engine.Load(() => {
			Level.Camera(3, 2);
			GameObject pop = Level.Make("tutorial", 0, 0), body = Level.Make("hero", -6, -3, pop), slider = Level.Make("slider", -6, -2, pop), arm = Level.Make("arm", -6, -3, pop), bomb = Level.Bomb<boombtut>();
			t = pop.AddComponent<tutorial>();
			Sr(t.PodObject = Level.Make("pod", 0, 0, pop), 8, 5);
			(t.hand = Level.Make("hand", 0, 0, pop)).AddComponent<Rigidbody2D>().isKinematic = true;
			t.hand.AddComponent<SpriteRenderer>();
			t.Sprites = new Sprite[2];
			(t.exit = Level.Make("exit", 0, 0, pop)).AddComponent<BoxCollider2D>();
			t.exit.AddComponent<exit>().tutor = pop;
			t.resumeBtn = Button("resume", 3, -4, pop);
			t.setting = Level.Make("setting", 0, 0, pop);
			(t.label = Level.Label("help", 0, 2)).AddComponent<MLabel>();
			t.label.transform.parent = pop.transform;
			(t.Zone1 = Prefab("z")).transform.position = new Vector3(-3.3f, -3, 0); t.Zone2 = Prefab("z"); t.Zone3 = Prefab("z"); t.Zone4 = Prefab("z");
			// The pumpkin template is tagged tikvitutor, made kinematic and deactivated before the
			// tutorial uses it.
			t.PumPrefab = Level.Pumpkin("pump", 0, 0); t.PumPrefab.tag = "tikvitutor"; t.PumPrefab.rigidbody2D.isKinematic = true; t.PumPrefab.SetActive(false); t.botl = Prefab("botl"); t.beton = Prefab("beton"); t.block = Prefab("block"); t.block2 = Prefab("block2");
			t.telo = body;
			Sr(body, 1, 1);
			herotuttorial h = body.AddComponent<herotuttorial>();
			h.PowerSprites = new Sprite[4];
			h.Aim = Level.Make("aim", -6, -3, body);
			h.SpawnPoint = Level.Make("spawn", -5.5f, -3, body);
			h.bomb = bomb;
			h.tutorial1 = pop;
			Sr(slider, 1, 1);
			Sr(Level.Make("fill", -6, -2, slider), 1, 1);
			h.slid = slider.AddComponent<MSlider>();
			arm.AddComponent<kostello2>().telo = body;
			arm.AddComponent<Animator>();
		});
		return t;
	}

	[Fact]
	public void TutorialHandAimsThrowsRepeatsAndResumeExitEscapeClose() {
		// Each pass closes the popup a different way: pass 0 with the resume button after watching
		// a full throw, pass 1 with the exit button, pass 2 with the Escape key.
		for (int way = 0; way < 3; way++) {
			tutorial t = Tutorial(1);
			Game game = (Game)MScene.instance;
			// countflag stays false while the popup is up and must be true once the popup has
			// closed.
			Assert.False(game.countflag);
			Assert.StartsWith("Press on", t.label.GetComponent<MLabel>().text);
			if (way == 1) {
				// The pointer rests on the close button while the hand taps, then leaves it.
				t.exit.name = "knopka";
				Input.SetMouse(Camera.main.WorldToScreenPoint(t.exit.transform.position), false);
				Engine.Run(1.2f);
				Input.SetMouse(Vector3.zero, false);
			}
			// The hovering pass has already run 1.2 s, so 1.2 + 2.3 gives the same 3.5 s as the
			// other passes before the aim is checked.
			Engine.Run(way == 1 ? 2.3f : 3.5f);
			// The hero must be aimed upward and forward, its z angle between 1 and 89 degrees.
			Assert.InRange(t.telo.transform.eulerAngles.z, 1, 89);
			boombtut b = WaitBomb(1.5f);
			// A fresh bomb flies right while still close to the hero at x -6.
			Assert.True(b.rigidbody2D.velocity.x > 0 && b.transform.position.x < -4);
			if (way == 0) {
				// Allows up to 300 frames for the bomb to be destroyed; the demo pumpkin must then
				// have left exactly two pieces under the popup, and another bomb must follow
				// within 10 s.
				for (int i = 0; i < 300 && b; i++) Engine.Step();
				Assert.True(b == null);
				int pieces = 0;
				for (int c = 0; c < t.transform.childCount; c++) if (t.transform.GetChild(c).name == "pump piece") pieces++;
				Assert.Equal(2, pieces);
				Assert.NotNull(WaitBomb(10));
				Click(t.resumeBtn.transform.position);
			} else if (way == 1) {
				Click(t.exit.transform.position);
				// Closing through exit needs 1.1 s before the popup is gone, while resume and
				// Escape are checked right after their frame.
				Engine.Run(1.1f);
			} else {
				Input.SetKey(KeyCode.Escape, true);
				Engine.Step();
			}
			Assert.True(t == null && !tutorial.shown && game.countflag);
		}
	}

	[Fact]
	public void TutorialZoneAndDemoObjectByLevel() {
		// Levels 1, 6, 10 and 15 fill Zone1 to Zone4 in that order with the listed clones; level 2
		// shows no zone and brings no bomb.
		int[] levels = { 1, 6, 10, 15, 2 };
		// Child names are concatenated, so level 6 expects two children, botl then beton.
		string[] shows = { "pump(Clone)", "botl(Clone)beton(Clone)", "block(Clone)", "block2(Clone)", "" };
		for (int i = 0; i < 5; i++) {
			tutorial t = Tutorial(levels[i]);
			GameObject[] z = { t.Zone1, t.Zone2, t.Zone3, t.Zone4 };
			for (int k = 0; k < 4; k++) {
				string names = "";
				for (int c = 0; c < z[k].transform.childCount; c++) names += z[k].transform.GetChild(c).name;
				// Only the zone matching the level has children and is active.
				Assert.Equal(k == i ? shows[i] : "", names);
				Assert.Equal(k == i, z[k].activeSelf);
			}
			Assert.Equal(i < 4, WaitBomb(8) != null);
		}
	}

	/// <summary>
	/// The confirmation panel is an inactive template with a close button and a label; the score
	/// label is a child of the share object, and the three buttons and two state sprites sit below
	/// it.
	/// </summary>
	static DiffusionCustomDD Sharing() {
		DiffusionCustomDD d = null;
		Engine.Load(() => {
			Level.Camera(3, 2);
			Sr(Level.Make("blur", 0, 0), 1, 1).gameObject.AddComponent<PlaneScreen>();
			GameObject panel = Level.Label("panel", 0, 0), g = Level.Make("share", 0, -3);
			panel.SetActive(false);
			confirmPannelScript c = panel.AddComponent<confirmPannelScript>();
			c.closeBtn = Button("close", 3, 3, panel);
			c.textLabel = panel.AddComponent<MLabel>();
			Level.Label("score", 0, 4).transform.parent = g.transform;
			d = g.AddComponent<DiffusionCustomDD>();
			d.diffusion = g.AddComponent<Diffusion>();
			d.shareToFB = Button("fb", -3, -3);
			d.shareToTW = Button("tw", 0, -3);
			d.shareToAny = Button("any", 3, -3);
			d.fbState = Sr(Level.Make("fbl", -3, -4), 1, 1);
			d.twState = Sr(Level.Make("twl", 0, -4), 1, 1);
			d.pannelPrefab = panel;
		});
		Engine.Step();
		return d;
	}

	[Fact]
	public void SharePostsUnderBlurThenPanelShowsResultAndCloses() {
		// The static connection flags are set before the scene is built; the state sprites come
		// out green for connected and red for not.
		Diffusion.facebookConnected = true;
		Diffusion.twitterConnected = false;
		DiffusionCustomDD d = Sharing();
		Assert.Equal(Color.green, d.fbState.color);
		Assert.Equal(Color.red, d.twState.color);
		Renderer blur = GameObject.Find("blur").renderer, score = GameObject.Find("score").renderer;
		Click(d.shareToFB.transform.position);
		// Right after the click the blur is visible and the score hidden; 0.05 s later this is
		// reversed and a panel exists.
		Assert.True(blur.enabled && !score.enabled);
		Engine.Run(0.05f);
		Assert.True(!blur.enabled && score.enabled);
		confirmPannelScript p = Object.FindObjectOfType<confirmPannelScript>();
		Assert.Equal("Thanks for sharing\non Facebook", p.textLabel.text);
		Click(p.closeBtn.transform.position);
		Assert.True(p == null);
		// Destroying the share object takes its score child with it, so after one step both
		// compare equal to null.
		Object.Destroy(d.gameObject);
		Engine.Step();
		Assert.True(d == null && score == null);
	}

	[Fact]
	public void ShareTextCancelledNamedOrGeneric() {
		// With Facebook disconnected and Twitter connected, the three buttons in turn give the
		// cancelled text, the Twitter thanks and the generic thanks.
		Diffusion.facebookConnected = false;
		Diffusion.twitterConnected = true;
		DiffusionCustomDD d = Sharing();
		MButton[] b = { d.shareToFB, d.shareToTW, d.shareToAny };
		string[] texts = { "Sharing cancelled", "Thanks for sharing\non Twitter", "Thanks for sharing" };
		for (int i = 0; i < 3; i++) {
			Click(b[i].transform.position);
			Engine.Run(0.05f);
			Assert.Equal(texts[i], Object.FindObjectOfType<confirmPannelScript>().textLabel.text);
		}
	}

	/// <summary>
	/// Three items come from the shared frames, and the ring and both arrow buttons all sit at the
	/// origin.
	/// </summary>
	static DragScroller Ring() {
		DragScroller s = null;
		Engine.Load(() => {
			Level.Camera(3, 2);
			GameObject g = Level.Make("ring", 0, 0), item = Prefab("item");
			item.AddComponent<SpriteRenderer>();
			item.AddComponent<MSprite>();
			g.AddComponent<BoxCollider2D>();
			s = g.AddComponent<DragScroller>();
			s.items = new[] { frames[0], frames[1], frames[2] };
			s.sprite = item;
			(s.leftarrow = Button("left", 0, 0).gameObject).AddComponent<MSprite>();
			(s.rightarrow = Button("right", 0, 0).gameObject).AddComponent<MSprite>();
		});
		Engine.Step();
		return s;
	}

	[Fact]
	public void CarouselTurnsByArrowAndDrag() {
		DragScroller s = Ring();
		// The ring's first child, whose position is compared with entries of points after each
		// turn.
		Transform first = s.transform.GetChild(0);
		Click(s.rightarrow.transform.position);
		Turn(s.leftarrow.transform.position, 0);
		Assert.Equal(2, s.current_item_number);
		Near(s.points[1], first.position);
		// A drag of -120 screen units turns back to item 1, with the first child at points[0].
		Turn(s.transform.position, -120);
		Assert.Equal(1, s.current_item_number);
		Near(s.points[0], first.position);
	}

	[Fact]
	public void CarouselItemNumberWrapsBothWays() {
		DragScroller s = Ring();
		// Turning left from item 1 wraps round to 3, and a drag of 200 from item 3 wraps forward
		// to 1.
		Turn(s.leftarrow.transform.position, 0);
		Assert.Equal(3, s.current_item_number);
		Turn(s.transform.position, 200);
		Assert.Equal(1, s.current_item_number);
	}

	[Fact]
	public void WideButtonSlicesSizesFitsAndClicks() {
		WideBtn b = null;
		Engine.Load(() => {
			Level.Camera(3, 2);
			GameObject g = Level.Make("wide", 0, 0), t = Level.Label("text", 0, 0);
			g.AddComponent<BoxCollider2D>();
			b = g.AddComponent<WideBtn>();
			b.Left = Level.Make("l", 0, 0, g).AddComponent<SpriteRenderer>();
			b.Center = Level.Make("c", 0, 0, g).AddComponent<SpriteRenderer>();
			b.Right = Level.Make("r", 0, 0, g).AddComponent<SpriteRenderer>();
			t.transform.parent = g.transform;
			b.TextLbl = t.AddComponent<MLabel>();
			b.Wide = Level.Blank(3, 1);
			b.defaultWidth = 3;
			b.DefaultText = "Play the game";
		});
		// The 3 by 1 wide sprite is cut into three slices of one texture, starting at x 0, 100 and
		// 200 and placed at world x -2, 0 and 2; with defaultWidth 3 the collider comes out 5 by 1
		// and the label 3.9 wide.
		SpriteRenderer[] parts = { b.Left, b.Center, b.Right };
		for (int i = 0; i < 3; i++) {
			Assert.Same(b.Wide.texture, parts[i].sprite.texture);
			Assert.Equal(100 * i, parts[i].sprite.rect.x);
			Near(new Vector3(2 * i - 2, 0, 0), parts[i].transform.position);
		}
		Assert.Equal(3.9f, b.TextLbl.width, 3);
		Assert.Equal(new Vector2(5, 1), b.GetComponent<BoxCollider2D>().size);
		int clicks = 0;
		// A click at the origin, inside the 5 by 1 collider, must call onClick exactly once.
		b.onClick = _ => clicks++;
		Click(Vector3.zero);
		Assert.Equal(1, clicks);
	}

	[Fact]
	public void LevelButtonStarsShownWhenUsedFirstNLit() {
		// Runs once with stars in use and once without; either way SetStars(2) takes the first two
		// stars to alpha 1 and leaves the third at its starting 0.3.
		foreach (bool use in new[] { true, false }) {
			Engine.Reset();
			MApplication.instance.useStars = use;
			MLevelButton b = null;
			Engine.Load(() => {
				b = Level.Make("level", 0, 0).AddComponent<MLevelButton>();
				for (int i = 0; i < 3; i++) {
					SpriteRenderer r = Sr(Level.Make("star", i, 1, b.gameObject), 1, 1);
					r.color = new Color(1, 1, 1, 0.3f);
					(b.stars[i] = r.gameObject.AddComponent<MStar>()).enabled = false;
				}
			});
			Engine.Step();
			b.SetStars(2);
			foreach (MStar s in b.stars) Assert.Equal(use, s.renderer.enabled);
			Assert.Equal(new[] { 1, 1, 0.3f }, new[] { b.stars[0].alpha, b.stars[1].alpha, b.stars[2].alpha });
		}
	}

	[Fact]
	public void LocalAlignmentPlacesChildInParentBounds() {
		MLocalAligment a = null;
		Engine.Load(() => {
			GameObject p = Level.Make("panel", 1, 1);
			Sr(p, 4, 2);
			a = Sr(Level.Make("icon", 1, 1, p), 1, 1).gameObject.AddComponent<MLocalAligment>();
			a.aligment = MLocalAligment.AligmentType.TOP_RIGHT;
		});
		Engine.Step();
		Near(new Vector3(1.5f, 0.5f, 0), a.transform.localPosition);
		foreach (MLocalAligment.AligmentType t in System.Enum.GetValues(typeof(MLocalAligment.AligmentType))) {
			if (t == 0) continue;
			string n = t.ToString();
			a.transform.localPosition = new Vector3(0.3f, 0.2f, 0);
			a.setAligment(t, new Vector2(0.1f, -0.1f));
			// Names with LEFT or RIGHT move x to the edge at ±1.5 and names with TOP or BOTTOM
			// move y to ±0.5; a bare edge name keeps the other coordinate from (0.3, 0.2), and
			// anything else centres it. For example, LEFT gives (-1.5, 0.2) plus the (0.1, -0.1)
			// offset, which is (-1.4, 0.1).
			float x = n.Contains("LEFT") ? -1.5f : n.Contains("RIGHT") ? 1.5f : n == "TOP" || n == "BOTTOM" ? 0.3f : 0;
			float y = n.Contains("BOTTOM") ? -0.5f : n.Contains("TOP") ? 0.5f : n == "LEFT" || n == "RIGHT" ? 0.2f : 0;
			Near(new Vector3(x + 0.1f, y - 0.1f, 0), a.transform.localPosition);
		}
	}

	/// <summary>
	/// Four blank sprites shared by the carousel and animated-sprite tests; Shown reports each one
	/// as its 1-based index, and any other sprite as 0.
	/// </summary>
	static Sprite[] frames = { Level.Blank(1, 1), Level.Blank(1, 1), Level.Blank(1, 1), Level.Blank(1, 1) };

	/// <summary>
	/// At 10 fps a frame lasts 0.1 s; the sequence test passes -1 for both range ends, and its
	/// shown frames then follow 4, 1, 2.
	/// </summary>
	static MAnimatedSprite Anim(int first, int last, params int[] seq) {
		MAnimatedSprite m = Sr(Level.Make("anim", 0, 0), 1, 1).gameObject.AddComponent<MAnimatedSprite>();
		m.frames = frames;
		m.fps = 10;
		m.firstFrame = first;
		m.lastFrame = last;
		m.framesSequence = seq;
		return m;
	}

	static string Shown(params MAnimatedSprite[] m) {
		string s = "";
		foreach (MAnimatedSprite a in m) s += System.Array.IndexOf(frames, a.GetComponent<SpriteRenderer>().sprite) + 1;
		return s;
	}

	[Fact]
	public void AnimatedSpriteLoopsPausesGoesTo() {
		MAnimatedSprite range = null, seq = null;
		Engine.Load(() => { range = Anim(2, 3); seq = Anim(-1, -1, 4, 1, 2); });
		// Sampling 0.05 s into each 0.1 s frame, the range shows 2, 3, 2, 3 while the sequence
		// shows 4, 1, 2 and wraps back to 4.
		Engine.Run(0.05f);
		foreach (string f in new[] { "24", "31", "22", "34" }) {
			Assert.Equal(f, Shown(range, seq));
			Engine.Run(0.1f);
		}
		range.pause();
		Engine.Run(0.1f);
		Assert.Equal("2", Shown(range));
		range.resume();
		Engine.Run(0.1f);
		Assert.Equal("3", Shown(range));
		range.gotoAndStop(4);
		Engine.Run(0.2f);
		Assert.Equal("4", Shown(range));
		// The 0.25 s of play from frame 2 passes through 2 and 3 and lands on 2 again.
		range.play(2, 3);
		Engine.Run(0.25f);
		Assert.Equal("2", Shown(range));
		seq.play(2, 3);
		Engine.Run(0.15f);
		Assert.Equal("3", Shown(seq));
	}

	[Fact]
	public void AnimatedSpriteOnceCompletesOnLastFrame() {
		MAnimatedSprite range = null, seq = null;
		// Both sprites start with no range or sequence and get a play-once order after one step;
		// the range adds 1 to done and the sequence adds 10, so the digits show which one has
		// completed.
		Engine.Load(() => { range = Anim(-1, -1); seq = Anim(-1, -1); });
		Engine.Step();
		int done = 0;
		range.play(1, 3, true, _ => done++);
		seq.play(new[] { 2, 4 }, true, _ => done += 10);
		// At 0.15 s the sequence already shows its last frame, 4, but done is still 0; 0.1 s later
		// it has reported 10, while the range stays on 3 and adds its 1 only by the final check.
		Engine.Run(0.15f);
		Assert.Equal("240", Shown(range, seq) + done);
		Engine.Run(0.1f);
		Assert.Equal("3410", Shown(range, seq) + done);
		Engine.Run(0.5f);
		Assert.Equal("3411", Shown(range, seq) + done);
	}
}
