/*
 * Each test drives the level by writing inputs, positions or fields directly, advances it with
 * Run, which repeats Program.Step, and checks results through Near, a 0.01 tolerance on total
 * distance rather than per axis. xUnit makes a new instance for every test, so the constructor's
 * Program.Build gives each one a fresh scene, clock and input. Frame counts are game time at 0.02
 * s each: 25 frames are half a second, 150 frames three seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The game scripts at work in the start's level, run through its frame step. Time, Input and the scene are static: the tests of this one class run one at a time.
public class ScriptTests {
	public ScriptTests() {
		Program.Build();
	}

	static GameObject Find(string name) => GameObject.Find(name);

	static main Level => (main)Find("Main").GetComponent("main");

	static void Run(int frames) {
		for (var i = 0; i < frames; i++) {
			Program.Step();
		}
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True((expected - actual).magnitude < 0.01F, $"expected {expected}, got {actual}");
	}

	[Fact]
	public void PlayerWalksRelativeToTheCamera() {
		var player = Find("Player").transform;
		Input.axes["Vertical"] = 1F;
		Run(25);
		Near(new Vector3(0, 0, player.position.z), player.position);
		Assert.True(player.position.z > 0.5F);

		((camera)Find("MainCamera").GetComponent("camera")).rot = new Vector3(0, 90F, 0);
		Input.axes.Clear();
		Run(1);
		var start = player.position;
		Input.axes["Horizontal"] = 1F;
		Run(25);
		var right = Find("MainCamera").transform.right;
		Near(new Vector3(0, 0, -1F), right);
		Near(right, (player.position - start).normalized);
		Near(right, player.forward);
	}

	[Fact]
	public void PlayerFallsLandsAndJumpsOnlyFromTheFloor() {
		var player = Find("Player").transform;
		player.position = new Vector3(0, 1F, 0);
		Input.axes["Jump"] = 1F;
		var height = player.position.y;
		while (player.position.y > 0) {
			Run(1);
			Assert.True(player.position.y < height, "Jump lifted it in the air");
			height = player.position.y;
		}
		Run(1);
		Assert.True(player.position.y > 0);
	}

	[Fact]
	public void PlayerDrownsUnderWaterAndRespawnsAtTheSpawnPoint() {
		var player = Find("Player").transform;
		Input.axes["Horizontal"] = 1F;
		Run(150);
		Assert.True(player.position.x > 5F, "it died above the water");

		Level.waterLevel = 5F;
		Run(110);
		var drowned = player.position;
		Run(10);
		Near(drowned, player.position);
		Input.axes.Clear();
		Run(40);
		Near(Level.spawnPoint.position, player.position);
	}

	[Fact]
	public void ChestOpensOnceOnContactAndMovesTheSpawnPoint() {
		var chest = Find("Chest");
		var spawn = Level.spawnPoint;
		Find("Player").transform.position = chest.transform.position;
		chest.tag = "Untagged";
		Run(1);
		Assert.Equal(0, Level.chests);
		Assert.Same(spawn, Level.spawnPoint);

		chest.tag = "chest";
		Run(1);
		Assert.Equal(1, Level.chests);
		Assert.Same(((openchest)chest.GetComponent("openchest")).newSpawnPoint, Level.spawnPoint);

		Level.spawnPoint = spawn;
		Run(1);
		Assert.Equal(1, Level.chests);
		Assert.Same(spawn, Level.spawnPoint);
	}

	[Fact]
	public void BallDrownsAndRespawnsAtRest() {
		var ball = (ball)Find("Ball").GetComponent("ball");
		ball.rigidbody.velocity = new Vector3(1F, 0, 0);
		ball.rigidbody.angularVelocity = Vector3.up;
		Level.waterLevel = 5F;
		Run(110);
		Assert.True(ball.IsDead());
		Run(60);
		Assert.False(ball.IsDead());
		Near(Level.spawnPoint.position, ball.transform.position);
		Assert.Equal(Vector3.zero, ball.rigidbody.velocity);
		Assert.Equal(Vector3.zero, ball.rigidbody.angularVelocity);
	}

	[Fact]
	public void BallIsGroundedWithinReachOfTheFloor() {
		var ball = (ball)Find("Ball").GetComponent("ball");
		ball.transform.position = new Vector3(3F, 0.3F, 0);
		Run(1);
		Assert.True(ball.IsGrounded());
		ball.transform.position = new Vector3(3F, 0.4F, 0);
		Run(1);
		Assert.False(ball.IsGrounded());
	}

	[Fact]
	public void BallOpensAnItemItHits() {
		var item = Find("Item");
		Find("Ball").transform.position = item.transform.position;
		item.tag = "other";
		Run(1);
		Assert.Equal(0, Level.chests);

		item.tag = "item";
		Run(1);
		Assert.Equal(1, Level.chests);
		Assert.Same(((openchest)item.GetComponent("openchest")).newSpawnPoint, Level.spawnPoint);
	}

	[Fact]
	public void CameraOrbitsItsTargetWithinPitchAndAltitudeLimits() {
		var camera = (camera)Find("MainCamera").GetComponent("camera");
		var target = Find("Player").transform.position;
		camera.minAltitude = -100F;
		Input.axes["Mouse X"] = 450F;
		Run(1);
		Near(target + new Vector3(-camera.distance, 0, 0), camera.transform.position);

		Input.axes.Clear();
		Input.axes["Mouse Y"] = 1000F;
		Run(1);
		Assert.Equal(80F, camera.rot.x);
		Input.axes["Mouse Y"] = -1000F;
		Run(1);
		Assert.Equal(-80F, camera.rot.x);

		camera.minAltitude = 10F;
		Run(1);
		Assert.Equal(10F, camera.transform.position.y);
		Near((target - camera.transform.position).normalized, camera.transform.forward);
	}

	[Fact]
	public void FloatingBobsWithinItsAmplitude() {
		var floating = (floating)Find("Float").GetComponent("floating");
		var baseHeight = floating.transform.position.y;
		var heights = new List<float>();
		for (var i = 0; i < 100; i++) {
			Run(1);
			heights.Add(floating.transform.position.y - baseHeight);
		}
		Assert.InRange(heights.Max(), 0.9F * floating.amplitude, 1.0001F * floating.amplitude);
		Assert.InRange(heights.Min(), -1.0001F * floating.amplitude, -0.9F * floating.amplitude);
	}

	[Fact]
	public void HovercraftIsPushedAlongItsForwardAndTurnedAboutY() {
		var craft = Find("Hovercraft");
		var body = (Rigidbody)craft.GetComponent("Rigidbody");
		craft.transform.rotation = Quaternion.Euler(new Vector3(0, 90F, 0));
		Input.axes["Vertical"] = 1F;
		Run(1);
		Near(new Vector3(1F, 0, 0), body.velocity.normalized);
		Assert.Equal(Vector3.zero, body.angularVelocity);

		Input.axes["Horizontal"] = 1F;
		Run(1);
		Near(new Vector3(0, ((hovercraft)craft.GetComponent("hovercraft")).torque * Time.deltaTime, 0), body.angularVelocity);
	}

	[Fact]
	public void TurtlePatrolsBetweenItsPoints() {
		var turtle = (turtle)Find("Turtle").GetComponent("turtle");
		var a = turtle.pointA.position;
		var b = turtle.pointB.position;
		// Set 20 frames early: 20 × 0.02 = 0.4 s, so after Run(20) Time.time is exactly speed / 4,
		// when the turtle must be midway heading to B; at 3 × speed / 4 it must be midway heading
		// back to A.
		Time.time = turtle.speed / 4F - 20 * Time.deltaTime;
		Run(20);
		Near((a + b) * 0.5F, turtle.transform.position);
		Near((b - a).normalized, turtle.transform.forward);

		Time.time = turtle.speed * 3F / 4F - 20 * Time.deltaTime;
		Run(20);
		Near((a + b) * 0.5F, turtle.transform.position);
		Near((a - b).normalized, turtle.transform.forward);
	}
}
