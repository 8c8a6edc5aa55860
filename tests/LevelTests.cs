/*
 * Tests the throwing level in a stepped engine: each test builds a scene inside Engine.Load with
 * Level helpers, drives frames with Engine.Step or Engine.Run and simulated mouse input, then
 * asserts on the Game counters and on component state. Aim, Drag and Thrown are used in that
 * order: Aim loads a thrower and presses on it, each Drag moves the mouse relative to the hero and
 * steps one frame, and Thrown reads the resulting bomb velocity. Blast and End are shared setups
 * for blast and end-of-level outcomes, and each load reassigns the game and h fields.
 */
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest {
	Game game;
	hero h;

	void Aim() {
		// The Camera arguments are the bomb and pumpkin counts, as End passes them.
		Engine.Load(() => { game = Level.Camera(3, 1); h = Level.Thrower(-6, -3.5f, Level.Bomb<boom>()); });
		// The press lands on the hero itself, so later drags start from an aim already under way.
		Drag(0, 0, true);
	}

	void Drag(float x, float y, bool held) {
		// The offset is in world units from the hero and is converted to a screen point. The step
		// lets the thrower read the new mouse state.
		Input.SetMouse(Camera.main.WorldToScreenPoint(h.transform.position + new Vector3(x, y, 0)), held);
		Engine.Step();
	}

	void Thrown(float vx, float vy) {
		// Only one boom is expected, and velocities are compared to three decimals.
		Vector2 v = Object.FindObjectOfType<boom>().rigidbody2D.velocity;
		Assert.Equal(vx, v.x, 3);
		Assert.Equal(vy, v.y, 3);
	}

	[Fact]
	public void ADragAimsAndTheReleaseThrowsABombTowardIt() {
		Aim();
		// Offset (3.2, 2.4) has length 4 and angle atan2(2.4, 3.2) = 36.87°. Power reads 0.6,
		// which shows the third power sprite.
		Drag(3.2f, 2.4f, true);
		Assert.Equal(36.87f, h.transform.eulerAngles.z, 2);
		Assert.Equal(0.6f, h.slid.value, 3);
		Assert.True(h.slid.GetComponent<SpriteRenderer>().enabled);
		Assert.Same(h.PowerSprites[2], h.GetComponent<SpriteRenderer>().sprite);
		Drag(3.2f, 2.4f, false);
		// The thrown speed is 10 × power along the aim, so (0.8, 0.6) × 6 gives (4.8, 3.6).
		Thrown(4.8f, 3.6f);
		Assert.False(h.GetComponent<SpriteRenderer>().enabled);
		// A throw clears countflag, and Blast shows a blast raising it again.
		Assert.False(game.countflag);
	}

	[Fact]
	public void OutsideTheAngleWindowTheDirectionIsKeptWhilePowerFollowsDownToItsFloor() {
		Aim();
		Drag(3.2f, 2.4f, true);
		// Pointing straight up falls outside the angle window, so the 36.87° direction stays. The
		// short 0.5 distance takes power down to its 0.2 floor, and the throw is (0.8, 0.6) × 2.
		Drag(0, 0.5f, true);
		Assert.Equal(36.87f, h.transform.eulerAngles.z, 2);
		Assert.Equal(0.2f, h.slid.value, 3);
		Assert.Same(h.PowerSprites[0], h.GetComponent<SpriteRenderer>().sprite);
		Drag(0, 0.5f, false);
		Thrown(1.6f, 1.2f);
	}

	GameObject Blast(bool wall) {
		GameObject pumpkin = null;
		Engine.Load(() => {
			game = Level.Camera(3, wall ? 2 : 1);
			// The bomb arrives as if already thrown, with countflag cleared.
			game.countflag = false;
			Level.Ground(0, -4.5f, 20);
			pumpkin = Level.Pumpkin("pumpkin", 2, -3.5f);
			if (wall) {
				// The wall, tagged "no", sits at x = 1 between the bomb at x = 0 and the pumpkin
				// at x = 2.
				GameObject no = Level.Make("wall", 1, -3);
				no.tag = "no";
				no.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 2);
				// Rolls into the blast after the shielded pumpkin was checked.
				Rigidbody2D late = Level.Pumpkin("late", -5, -3.5f).rigidbody2D;
				// Kinematic, so the body keeps its velocity of 5 from x = -5 without gravity or
				// friction slowing it.
				late.isKinematic = true;
				late.velocity = new Vector2(5, 0);
			}
			((GameObject)Object.Instantiate(Level.Bomb<boom>())).transform.position = new Vector3(0, -3.8f, 0);
		});
		// Within one second the bomb stops, blasts and is removed, and countbomb goes from 3 to 2.
		Engine.Run(1);
		Assert.Null(Object.FindObjectOfType<boom>());
		Assert.Equal(2, game.countbomb);
		Assert.True(game.countflag);
		return pumpkin;
	}

	[Fact]
	public void AStoppedBombBlastsThePumpkinInReachAndAllowsTheNextThrow() {
		// Unity's overloaded == is needed here because a destroyed GameObject only compares equal
		// to null that way.
		Assert.True(Blast(false) == null);
		Assert.Equal(0, game.contpump);
	}

	[Fact]
	public void ANoObjectInTheWayShieldsThePumpkin() {
		Assert.True(Blast(true) != null);
		// Two pumpkins were counted: the shielded one survives, and the late one is destroyed and
		// counted off.
		Assert.Equal(1, game.contpump);
		Assert.Null(GameObject.Find("late"));
	}

	[Fact]
	public void TheBlastActsOnEachTargetByItsTag() {
		// Indices 0–2 are pumpkins and 3–6 plain bodies, with "balka" made kinematic. Index 7 is
		// the rocket, 8 the bottle, and 9–10 the two dynamite kinds.
		string[] tags = { "tikvi", "box", "boxdead", "obj1", "obj2", "obj3", "balka", "roket", "botl", "dinomit", "dinomittut" };
		GameObject[] t = new GameObject[tags.Length];
		Animator[] booms = new Animator[2];
		Engine.Load(() => {
			game = Level.Camera(3, 1);
			for (int i = 0; i < tags.Length; i++) {
				if (i < 3) t[i] = Level.Pumpkin(tags[i], 10 * i, 0);
				else {
					t[i] = Level.Make(tags[i], 10 * i, 0);
					t[i].AddComponent<Rigidbody2D>().isKinematic = i == 6;
					t[i].AddComponent<PolygonCollider2D>();
					t[i].AddComponent<Animator>().SetBool("flag", true);
				}
				t[i].tag = tags[i];
			}
			t[7].AddComponent<roket>();
			t[8].AddComponent<Bottle>();
			for (int i = 0; i < 2; i++) {
				// Each dynamite gets its own child "boom" animator, whose flag the blast must
				// clear.
				booms[i] = Level.Make("boom", 90 + 10 * i, 0, t[9 + i]).AddComponent<Animator>();
				booms[i].SetBool("flag", true);
			}
			dinomit d = t[9].AddComponent<dinomit>();
			d.boom = booms[0].gameObject;
			d.block = new GameObject[0];
			t[10].AddComponent<dinomittut>().boom = booms[1].gameObject;
		});
		// check.checks is called directly, with each collider and a blast point one unit to its
		// left. That is why bodies 3–6 must move with positive x velocity.
		foreach (GameObject g in t) check.checks(g.GetComponent<Collider2D>(), g.transform.position - new Vector3(1, 0, 0));
		Assert.Equal(0, game.contpump);
		// Every deldosk part must end up unparented, dynamic and solid.
		foreach (deldosk p in Object.FindObjectsOfType<deldosk>())
			Assert.True(p.transform.parent == null && !p.rigidbody2D.isKinematic && !p.collider2D.isTrigger);
		for (int i = 3; i < 7; i++) Assert.True(t[i].rigidbody2D.velocity.x > 0 && !t[i].rigidbody2D.isKinematic);
		Assert.True(t[7].GetComponent<roket>().isRising && t[7].collider2D.isTrigger && !game.rokflag);
		Assert.False(t[8].GetComponent<Animator>().GetBool("flag"));
		Assert.Equal(2, t[8].GetComponent<CircleCollider2D>().radius);
		for (int i = 0; i < 2; i++) {
			Assert.False(booms[i].GetBool("flag"));
			Assert.Equal(3.5f, t[9 + i].GetComponent<CircleCollider2D>().radius);
		}
		Engine.Run(1);
		// The pumpkins, the bottle and the first dynamite are gone after a second. The second
		// dynamite stays, and only its boom child goes.
		foreach (int i in new[] { 0, 1, 2, 8, 9 }) Assert.True(t[i] == null);
		Assert.True(booms[1] == null);
		Assert.True(t[7].transform.position.y > 2);
		Assert.InRange(GameObject.Find("tikvi piece").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
		Assert.InRange(GameObject.Find("box piece").GetComponent<SpriteRenderer>().color.a, 0.4f, 0.6f);
		// The "box" and "tikvi" pieces are mid-fade, while the "boxdead" piece keeps full alpha.
		Assert.Equal(1, GameObject.Find("boxdead piece").GetComponent<SpriteRenderer>().color.a);
	}

	void End(int bombs, int pumpkins, bool won) {
		Engine.Load(() => { game = Level.Camera(bombs, pumpkins); Level.Make("level", 0, 0).AddComponent<levelGame>(); });
		// Completion must come between 1.9 s and 2.1 s after load.
		Engine.Run(1.9f);
		Assert.False(game.completed);
		Engine.Run(0.2f);
		Assert.True(game.completed);
		Assert.Equal(won, game.won);
	}

	[Fact]
	public void NoPumpkinsLeftWinsTheLevel() {
		End(2, 0, true);
	}

	[Fact]
	public void TheLastBombBreakingTheLastPumpkinStillWins() {
		// With zero bombs and zero pumpkins the result is still a win.
		End(0, 0, true);
	}

	[Fact]
	public void NoBombsLeftWithPumpkinsLosesAndStaysLost() {
		End(0, 1, false);
		// Restoring the pumpkin count after a loss must not turn it into a win.
		game.contpump = 0;
		Engine.Run(2.1f);
		Assert.False(game.won);
	}

	[Fact]
	public void CounterLabelsShowTheCounts() {
		Engine.Load(() => {
			game = Level.Camera(3, 2);
			Level.Label("bombs", 0, 0).AddComponent<BombCounterLabel>();
			Level.Label("pumpkins", 0, 0).AddComponent<PumpCounterLabel>();
		});
		// The first step lets the labels show the starting counts, and the second step picks up
		// the changed bomb count.
		Engine.Step();
		game.countbomb = 1;
		Engine.Step();
		Assert.Equal("1", GameObject.Find("bombs").GetComponent<TextMesh>().text);
		Assert.Equal("2", GameObject.Find("pumpkins").GetComponent<TextMesh>().text);
	}
}
