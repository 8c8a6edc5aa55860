/*
 * Tests each scripted object: bottle, rocket, dynamite, pipe, wall stopper, pumpkin pieces and
 * clouds. They build small scenes and check timings by alternating Engine.Run spans around the
 * expected moments. Thing makes a tagged sprite body whose Animator "flag" starts true, so a hit
 * can be seen by that flag turning false. Fire adds a child effect at the parent's origin, and
 * Blast drops a bomb that lands and blasts. Until steps up to 600 frames until its condition
 * holds, so a condition that never becomes true ends the wait instead of hanging, and the
 * following asserts then fail.
 */
using UnityEngine;
using Xunit;

public class ObjectTests : SceneTest {
	Game game;

	static GameObject Thing(string tag, float x, float y, float w, float h) {
		GameObject g = Level.Make(tag, x, y);
		g.tag = tag;
		g.AddComponent<SpriteRenderer>().sprite = Level.Blank(w, h);
		g.AddComponent<Rigidbody2D>();
		g.AddComponent<PolygonCollider2D>();
		g.AddComponent<Animator>().SetBool("flag", true);
		return g;
	}

	static GameObject Fire(GameObject g) {
		GameObject f = Level.Make("fire", 0, 0, g);
		f.transform.localPosition = Vector3.zero;
		f.AddComponent<Animator>();
		return f;
	}

	// A thrown bomb landing at (x, y): it stops and blasts as in a level.
	static void Blast(float x, float y) {
		((GameObject)Object.Instantiate(Level.Bomb<boom>())).transform.position = new Vector3(x, y, 0);
	}

	static void Until(System.Func<bool> done) { for (int i = 0; i < 600 && !done(); i++) Engine.Step(); }

	// A bottle on the ground with a trigger mouth on top, its body kinematic.
	GameObject Bottle(System.Action more) {
		// The reset lets one test build a bottle scene twice.
		Engine.Reset();
		GameObject b = null;
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			Level.Ground(0, -4.5f, 40);
			b = Thing("botl", 0, -3, 1, 2);
			b.rigidbody2D.isKinematic = true;
			Level.Make("mouth", 0, -2, b).AddComponent<BoxCollider2D>().isTrigger = true;
			Bottle s = b.AddComponent<Bottle>();
			s.save = Level.Make("save", 0, -1.5f);
			s.smol = Level.Make("smol", 0, 0);
			// The smol object starts inactive.
			s.smol.SetActive(false);
			more();
		});
		return b;
	}

	[Fact]
	public void BottleDripsWhileThrowingIsAllowedFadesBetonInItAndGoesWhenHit() {
		GameObject beton = null;
		GameObject b = Bottle(() => { beton = Thing("beton", 0, -0.5f, 0.5f, 0.5f); beton.AddComponent<deldosk>(); });
		// After one second the beton inside the bottle is part-faded, and it is gone by 2.9 s. At
		// that point only the mouth child is left.
		Engine.Run(1);
		Assert.InRange(beton.GetComponent<SpriteRenderer>().color.a, 0.1f, 0.9f);
		Engine.Run(1.9f);
		Assert.True(beton == null);
		Assert.Equal(1, b.transform.childCount);
		// By 3.1 s a drip child appears at the save height of -1.5, and a second one by 8.1 s.
		Engine.Run(0.2f);
		Assert.Equal(2, b.transform.childCount);
		Assert.Equal(-1.5f, b.transform.GetChild(1).position.y);
		Engine.Run(5);
		Assert.Equal(3, b.transform.childCount);
		// Clearing countflag stops the drips: the child count stays at 3 over six seconds.
		game.countflag = false;
		Engine.Run(6);
		Assert.Equal(3, b.transform.childCount);
		// The bomb lands at x = -2. Within 0.35 s the bottle's flag clears and its blast circle
		// has radius 2, and 0.5 s later the bottle is gone.
		Blast(-2, -3.8f);
		Engine.Run(0.35f);
		Assert.False(b.GetComponent<Animator>().GetBool("flag"));
		Assert.Equal(2, b.GetComponent<CircleCollider2D>().radius);
		Engine.Run(0.5f);
		Assert.True(b == null);
	}

	[Fact]
	public void APumpkinFallingInFailsTheLevelUnlessTheBottleGoesFirst() {
		Bottle(() => Level.Pumpkin("pumpkin", 0, 0.7f));
		// The level is lost between 0.4 s and 0.5 s after pumpingdelf clears.
		Until(() => !game.pumpingdelf);
		Engine.Run(0.4f);
		Assert.False(game.completed);
		Engine.Run(0.1f);
		Assert.True(game.completed && !game.won);
		// Hit first: the pumpkin falls into the inverted bottle's circle 0.25 s before the bottle goes.
		GameObject b = Bottle(() => Level.Pumpkin("pumpkin", 0, 0.7f));
		Blast(-2, -3.8f);
		Until(() => !game.pumpingdelf);
		Engine.Run(1);
		Assert.True(b == null);
		Assert.False(game.completed);
	}

	[Fact]
	public void AHitRocketRisesExplodesOnAWallAndBlastsWhatItTouches() {
		GameObject r = null, p = null;
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			Level.Ground(0, -4.5f, 40);
			// A ceiling at y = 3 and a ledge at (2, 1) that holds the pumpkin at (2, 2).
			Level.Ground(0, 3, 40);
			Level.Ground(2, 1, 2);
			p = Level.Pumpkin("pumpkin", 2, 2);
			r = Thing("roket", 0, -3, 0.5f, 1);
			r.rigidbody2D.isKinematic = true;
			r.AddComponent<roket>().bomb = Fire(r);
		});
		Blast(-2, -3.8f);
		Engine.Run(0.5f);
		// rokflag stays false while the rocket rises and becomes true once it has exploded.
		Assert.False(game.rokflag);
		Assert.True(r.transform.position.y > -2.9f);
		Until(() => r == null);
		Assert.True(p == null);
		Assert.Equal(0, game.contpump);
		Assert.True(game.rokflag);
	}

	[Fact]
	public void AHitDynamiteBlastsFreesItsBlocksAndSetsOffWhatItReaches() {
		GameObject a = null;
		Rigidbody2D block = null;
		dinomittut t = null;
		Engine.Load(() => {
			game = Level.Camera(3, 0);
			Level.Ground(0, -4.5f, 40);
			a = Thing("dinomit", 0, -3.5f, 0.5f, 1);
			block = Thing("block", 0, -2.5f, 1, 1).rigidbody2D;
			dinomit d = a.AddComponent<dinomit>();
			d.block = new GameObject[] { block.gameObject };
			d.boom = Fire(a);
			GameObject b = Thing("dinomittut", 3, -3.5f, 0.5f, 1);
			t = b.AddComponent<dinomittut>();
			t.boom = Fire(b);
			t.block = Level.Make("wall", 3, -1);
		});
		// One frame is enough for the dynamite to make its blocks kinematic.
		Engine.Step();
		Assert.True(block.isKinematic);
		Blast(-2, -3.8f);
		Engine.Run(0.35f);
		// The blast circle has radius 3.5, which reaches the second dynamite 3 units away, and the
		// block is released.
		Assert.Equal(3.5f, a.GetComponent<CircleCollider2D>().radius);
		Assert.False(block.isKinematic);
		Engine.Run(0.5f);
		Assert.True(a == null);
		// The second dynamite's fire is gone and its sprite is fully transparent. Its wall block
		// goes about two seconds later.
		Assert.True(t.boom == null);
		Assert.Equal(0, t.GetComponent<SpriteRenderer>().color.a);
		Engine.Run(2);
		Assert.True(t.block == null);
	}

	[Fact]
	public void ABallInThePipeComesOutAtSaveASecondLater() {
		GameObject ball = null;
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			GameObject pipe = Level.Make("pipe", 0, 0);
			pipe.AddComponent<BoxCollider2D>().isTrigger = true;
			pipe.AddComponent<teleport>().save = Level.Make("save", 3, 2);
			ball = Level.Make("ball", 0, 0.7f);
			ball.tag = "bbb";
			ball.AddComponent<Rigidbody2D>();
			ball.AddComponent<CircleCollider2D>().radius = 0.25f;
		});
		// The ball starts overlapping the pipe trigger and is deactivated on entry. It reappears
		// about one second into the run, at the save point, with x velocity 0.1.
		Until(() => !ball.activeSelf);
		Engine.Run(0.95f);
		Assert.False(ball.activeSelf);
		Until(() => ball.activeSelf);
		Assert.InRange(Time.time, 0.98f, 1.05f);
		Assert.Equal(new Vector3(3, 2, 0), ball.transform.position);
		Assert.Equal(0.1f, ball.rigidbody2D.velocity.x);
	}

	[Fact]
	public void AThrownObjectStopsOnEachWallTagShrinksAndGoes() {
		string[] tags = { "stena", "box", "no", "beton" };
		GameObject[] o = new GameObject[4];
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			for (int i = 0; i < 4; i++) {
				// Walls stand at x = 5 and y = -3, -1, 1, 3. Each thrown object starts at its
				// wall's height with velocity (6, 3.5).
				GameObject w = Level.Make("wall", 5, 2 * i - 3);
				w.tag = tags[i];
				w.AddComponent<BoxCollider2D>().size = new Vector2(1, 2);
				o[i] = Thing("thrown", 0, 2 * i - 3, 0.5f, 0.5f);
				o[i].rigidbody2D.velocity = new Vector2(6, 3.5f);
				o[i].AddComponent<WallStopper>();
			}
		});
		Engine.Run(0.8f);
		// By 0.8 s every object has stopped against its wall, by 0.9 s it is at half scale, and by
		// 1.4 s it is destroyed.
		foreach (GameObject g in o) Assert.Equal(Vector2.zero, g.rigidbody2D.velocity);
		Engine.Run(0.1f);
		foreach (GameObject g in o) Assert.Equal(0.5f, g.transform.localScale.x);
		Engine.Run(0.5f);
		foreach (GameObject g in o) Assert.True(g == null);
	}

	[Fact]
	public void PumpkinPiecesFadeAndGoAndAPieceOnDelGoes() {
		GameObject p = null;
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			// A ledge at y = -1.5 holds the pumpkin, and the floor below is tagged "del".
			Level.Ground(0, -1.5f, 6);
			Level.Ground(0, -4.5f, 60).tag = "del";
			p = Level.Pumpkin("pumpkin", 1, -0.5f);
			// Child 0 is the fading piece, and child 1 is a piece meant to go when it reaches
			// "del".
			p.transform.GetChild(0).gameObject.AddComponent<vzriv_tikvi>();
			p.transform.GetChild(1).gameObject.AddComponent<polkost>();
		});
		GameObject fading = p.transform.GetChild(0).gameObject, onDel = p.transform.GetChild(1).gameObject;
		Blast(-1, -0.8f);
		Until(() => p == null);
		Engine.Run(0.4f);
		Assert.InRange(fading.GetComponent<SpriteRenderer>().color.a, 0.7f, 0.9f);
		Engine.Run(0.8f);
		Assert.True(onDel == null);
		Assert.InRange(fading.GetComponent<SpriteRenderer>().color.a, 0.05f, 0.7f);
		Engine.Run(0.4f);
		Assert.True(fading == null);
	}

	[Fact]
	public void CloudsAppearAndDriftWhileAllowedStopWhenNotAndGoPastX25() {
		Game g = Level.Build();
		Engine.Run(1);
		oblako c = Object.FindObjectOfType<oblako>();
		Assert.NotNull(c.GetComponent<SpriteRenderer>().sprite);
		// The first cloud starts at about x = -11, and a second one exists after 3.5 s.
		Assert.InRange(c.transform.position.x, -11.1f, -10.9f);
		Engine.Run(2.5f);
		Assert.Equal(2, Object.FindObjectsOfType<oblako>().Length);
		// With oblakoflag cleared, clouds hold still and no new ones appear. After it is set
		// again, the first cloud leaves within 35 s.
		g.oblakoflag = false;
		Engine.Step();
		Vector3 at = c.transform.position;
		Engine.Run(6.5f);
		Assert.Equal(at, c.transform.position);
		Assert.Equal(2, Object.FindObjectsOfType<oblako>().Length);
		g.oblakoflag = true;
		Engine.Run(35);
		Assert.True(c == null);
	}
}
