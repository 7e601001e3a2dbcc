// The start: it plays the Unity engine's part. It builds one level in code, runs its frames and feeds a short fixed script of input.
using UnityEngine;
using System;

public static class Program {
	/// <summary>
	/// Resets the static scene, clock and input first, so each call starts a fresh level; Start is
	/// sent last, once every object and every reference between them is set.
	/// </summary>
	public static void Build() {
		GameObject.scene.Clear();
		Time.time = 0F;
		// A fixed 0.02 s per frame: 50 calls to Step make one second of game time.
		Time.deltaTime = 0.02F;
		Input.axes.Clear();

		var level = Put("Main", 0F, 0F, 0F).AddComponent<main>();
		level.spawnPoint = Put("Spawn", 0F, 0F, 0F).transform;

		var player = Put("Player", 0F, 0F, 0F);
		player.AddComponent<CharacterController>();
		var walker = player.AddComponent<player>();
		walker.sndSource = player.AddComponent<AudioSource>();
		walker.sndJump = new AudioClip { name = "jump" };
		walker.sndSpawn = new AudioClip { name = "spawn" };
		Put("MainCamera", 0F, 0F, 0F).AddComponent<camera>().target = player;

		Chest("Chest", "chest", 0F, 5F);
		Chest("Item", "item", 6F, 0F);

		// The turtle starts on PointA, and PointB lies 10 units along x from it.
		var patrol = Put("Turtle", -5F, 0F, 10F);
		patrol.AddComponent<Rigidbody>();
		var turtle = patrol.AddComponent<turtle>();
		turtle.pointA = Put("PointA", -5F, 0F, 10F).transform;
		turtle.pointB = Put("PointB", 5F, 0F, 10F).transform;
		Put("Float", 0F, 1F, -5F).AddComponent<floating>();
		var craft = Put("Hovercraft", 5F, 0F, -5F);
		craft.AddComponent<Rigidbody>();
		craft.AddComponent<hovercraft>();
		var ball = Put("Ball", 3F, 0.2F, 0F);
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<ball>();

		Send("Start");
	}

	/// <summary>
	/// The GameObject constructor adds the object to the scene, so everything made here can be
	/// found by name and is reached by Send.
	/// </summary>
	static GameObject Put(string name, float x, float y, float z) {
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static void Chest(string name, string tag, float x, float z) {
		var o = Put(name, x, 0F, z);
		o.tag = tag;
		o.AddComponent<Animation>();
		var chest = o.AddComponent<openchest>();
		chest.sndSource = o.AddComponent<AudioSource>();
		chest.sndOpen = new AudioClip { name = "creak" };
		// The spawn point sits one unit further along z than its chest, e.g. Chest at (0, 0, 5)
		// gives (0, 0, 6).
		chest.newSpawnPoint = Put(name + "Spawn", x, 0F, z + 1F).transform;
	}

	// One frame: FixedUpdate everywhere, the contacts of the player and the ball, then Update everywhere.
	public static void Step() {
		// The clock moves before any script runs, so the first frame already sees time 0.02.
		Time.time += Time.deltaTime;
		Send("FixedUpdate");
		var player = (player)GameObject.Find("Player").GetComponent("player");
		var ball = (ball)GameObject.Find("Ball").GetComponent("ball");
		// A copy of the scene list is walked, so a handler that adds an object does not break the
		// loop.
		foreach (var o in GameObject.scene.ToArray()) {
			// Contact is only a centre distance under 1, with no enter or exit tracking, so any
			// object within reach, spawn and patrol markers included, is reported again on every
			// frame.
			if (o != player.gameObject && Near(o, player.gameObject)) {
				player.OnControllerColliderHit(new ControllerColliderHit { gameObject = o });
			}
			if (o != ball.gameObject && Near(o, ball.gameObject)) {
				ball.OnCollisionEnter(new Collision { gameObject = o });
			}
		}
		Send("Update");
	}

	/// <summary>
	/// Strictly less than 1: objects exactly one unit apart do not touch.
	/// </summary>
	static bool Near(GameObject a, GameObject b) => (a.transform.position - b.transform.position).magnitude < 1F;

	static void Send(string method) {
		foreach (var o in GameObject.scene.ToArray()) {
			o.SendMessage(method, SendMessageOptions.DontRequireReceiver);
		}
	}

	public static void Main() {
		Build();
		// Zero frames: this prints the state just as built.
		Play("start", 0);
		Play("walk forward to the chest", 150, "Vertical");
		Play("turn", 30, "Horizontal");
		Play("jump", 10, "Jump");
		Play("move the mouse", 50, "Mouse X", "Mouse Y");
		((main)GameObject.Find("Main").GetComponent("main")).waterLevel = 5F;
		Play("raise the water over the player", 125);
		Play("wait", 40);
	}

	// Holds the named inputs down for a number of frames, then prints where things are.
	static void Play(string phase, int frames, params string[] held) {
		// Cleared first, so each phase holds only its own listed inputs, each at 1.
		Input.axes.Clear();
		foreach (var name in held) {
			Input.axes[name] = 1F;
		}
		for (var i = 0; i < frames; i++) {
			Step();
		}
		var player = GameObject.Find("Player").transform;
		Console.WriteLine($"{phase}: player at {player.position} heading {player.forward}, "
			+ $"chests found {((main)GameObject.Find("Main").GetComponent("main")).chests}, "
			+ $"camera at {GameObject.Find("MainCamera").transform.position}, turtle at {GameObject.Find("Turtle").transform.position}, "
			+ $"float at {GameObject.Find("Float").transform.position}, hovercraft velocity {((Rigidbody)GameObject.Find("Hovercraft").GetComponent("Rigidbody")).velocity}, "
			+ $"ball dead {((ball)GameObject.Find("Ball").GetComponent("ball")).IsDead()}");
	}
}
