// The host's part, as Unity would play it: builds one level as its scene holds it (blank placeholder art), then
// for each X Y pair presses on the thrower, drags to that world point, releases and runs frames until the bomb is done.
using System;
using System.Globalization;
using UnityEngine;

public static class Program {
	public static int Main(string[] args) {
		if (args.Length == 0 || args.Length % 2 != 0) {
			Console.WriteLine("usage: dotnet run --project example -- X Y [X Y ...]");
			Console.WriteLine("  each pair is a world point to drag to from the thrower at (-6, -3.5); pumpkins stand at x 2 and 5 on the ground at y -4");
			return 1;
		}
		Game game = Level.Build();
		for (int i = 0; i < args.Length; i += 2) {
			Vector2 target = new Vector2(float.Parse(args[i], CultureInfo.InvariantCulture), float.Parse(args[i + 1], CultureInfo.InvariantCulture));
			Level.Throw(target);
			Console.WriteLine("throw to " + target + ": pumpkins left " + game.contpump + ", bombs left " + game.countbomb);
		}
		for (int i = 0; i < 600 && !game.completed; i++) Engine.Step();
		Console.WriteLine(game.completed ? (game.won ? "Outcome: won" : "Outcome: lost") : "Outcome: not decided");
		return 0;
	}
}

/// <summary>One level, built as its Unity scene holds it.</summary>
public static class Level {
	public static readonly string[] Sounds = { "pletka", "bds", "prig", "sndbutl", "sndpump", "sndbox", "sndroket", "snddyn", "sndtruba", "drop", "phhh", "UpSnd", "DownSnd" };

	public static Sprite Blank(float width, float height) {
		return Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f));
	}

	public static GameObject Make(string name, float x, float y, GameObject parent = null) {
		GameObject g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y, 0);
		return g;
	}

	/// <summary>The camera with the level's Game, and the named sound objects the scripts look up.</summary>
	public static Game Camera(int bombs, int pumpkins) {
		GameObject cam = Make("Main Camera", 0, 0);
		cam.transform.position = new Vector3(0, 0, -10);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Game game = cam.AddComponent<Game>();
		game.countbomb = bombs;
		game.contpump = pumpkins;
		foreach (string name in Sounds) {
			GameObject s = Make(name, 0, 0);
			s.AddComponent<AudioSource>().clip = new AudioClip { length = 0.5f };
			s.AddComponent<MSound>();
		}
		return game;
	}

	public static GameObject Ground(float x, float y, float width) {
		GameObject ground = Make("ground", x, y);
		ground.tag = "stena";
		ground.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
		return ground;
	}

	/// <summary>The bomb prefab with its script (boom, or boombtut in the tutorial): its blast clip calls newpol, then del.</summary>
	public static GameObject Bomb<T>() where T : MonoBehaviour {
		GameObject bomb = Make("bomb", 0, 0);
		bomb.SetActive(false);
		bomb.AddComponent<SpriteRenderer>().sprite = Blank(0.4f, 0.4f);
		bomb.AddComponent<Rigidbody2D>().mass = 3;
		bomb.AddComponent<PolygonCollider2D>();
		Animator blast = bomb.AddComponent<Animator>();
		blast.SetBool("flag", true);
		blast.AddEvent("flag", false, 0.1f, "newpol");
		blast.AddEvent("flag", false, 0.5f, "del");
		bomb.AddComponent<T>();
		return bomb;
	}

	/// <summary>The thrower with its slider, aim and spawn point, and kosttelo whose throw clip calls stoping.</summary>
	public static hero Thrower(float x, float y, GameObject bomb) {
		GameObject body = Make("hero", x, y);
		body.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		hero h = body.AddComponent<hero>();
		h.PowerSprites = new Sprite[] { Blank(1, 1), Blank(1, 1), Blank(1, 1), Blank(1, 1) };
		h.Aim = Make("aim", x, y, body);
		h.SpawnPoint = Make("spawn", x + 0.5f, y + 0.5f, body);
		h.bomb = bomb;
		GameObject slider = Make("slider", x, y + 1);
		slider.AddComponent<SpriteRenderer>().sprite = Blank(1, 0.2f);
		Make("fill", x, y + 1, slider).AddComponent<SpriteRenderer>().sprite = Blank(1, 0.2f);
		h.slid = slider.AddComponent<MSlider>();
		GameObject arm = Make("kosttelo", x, y);
		arm.AddComponent<kosttelo>().telo = body;
		Animator swing = arm.AddComponent<Animator>();
		swing.SetBool("flag", true);
		swing.AddEvent("flag", false, 0.3f, "stoping");
		return h;
	}

	/// <summary>A pumpkin resting on the ground, made of two kinematic pieces that fade away when it breaks.</summary>
	public static GameObject Pumpkin(string name, float x, float y) {
		GameObject p = Make(name, x, y);
		p.tag = "tikvi";
		p.AddComponent<SpriteRenderer>().sprite = Blank(1, 1);
		p.AddComponent<Rigidbody2D>();
		p.AddComponent<CircleCollider2D>().radius = 0.5f;
		p.AddComponent<Animator>();
		for (int i = 0; i < 2; i++) {
			GameObject piece = Make(name + " piece", x - 0.25f + 0.5f * i, y, p);
			piece.AddComponent<SpriteRenderer>().sprite = Blank(0.5f, 1);
			piece.AddComponent<Rigidbody2D>().isKinematic = true;
			BoxCollider2D box = piece.AddComponent<BoxCollider2D>();
			box.size = new Vector2(0.5f, 1);
			box.isTrigger = true;
			piece.AddComponent<deldosk>();
		}
		return p;
	}

	public static GameObject Label(string name, float x, float y) {
		GameObject label = Make(name, x, y);
		label.AddComponent<TextMesh>();
		label.AddComponent<MeshRenderer>();
		return label;
	}

	public static Game Build() {
		Game game = null;
		Engine.Reset();
		Engine.Load(() => {
			game = Camera(3, 2);
			Ground(0, -4.5f, 40);
			Thrower(-6, -3.5f, Bomb<boom>());
			Pumpkin("pumpkin1", 2, -3.5f);
			Pumpkin("pumpkin2", 5, -3.5f);
			Make("level", 0, 0).AddComponent<levelGame>();
			Label("bombs", -7, 4).AddComponent<BombCounterLabel>();
			Label("pumpkins", 7, 4).AddComponent<PumpCounterLabel>();
			GameObject cloud = Make("cloud", 0, 0);
			cloud.SetActive(false);
			cloud.AddComponent<SpriteRenderer>();
			cloud.AddComponent<Rigidbody2D>().isKinematic = true;
			cloud.AddComponent<oblako>().sprites = new Sprite[] { Blank(2, 1) };
			Make("clouds", -12, 4).AddComponent<newoblako>().CloudPrefab = cloud;
		});
		return game;
	}

	/// <summary>Presses on the thrower, drags to target, releases, and runs frames until the bomb is done.</summary>
	public static void Throw(Vector2 target) {
		Camera cam = UnityEngine.Camera.main;
		Input.SetMouse(cam.WorldToScreenPoint(GameObject.Find("hero").transform.position), true);
		Engine.Step();
		Input.SetMouse(cam.WorldToScreenPoint(target), true);
		Engine.Run(0.1f);
		Input.SetMouse(cam.WorldToScreenPoint(target), false);
		Engine.Run(0.1f);
		for (int i = 0; i < 600 && UnityEngine.Object.FindObjectOfType<boom>() != null; i++) Engine.Step();
	}
}
