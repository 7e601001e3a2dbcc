/*
 * Moves a CharacterController player relative to the camera on each physics step, using the ball's
 * oxygen, death and respawn rules against the "main" component's water level and spawn point.
 * Horizontal velocity is blended toward the input direction, gravity builds vertical speed in the
 * air, and jumping works only on the ground while alive.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class player : MonoBehaviour {
	public float gravity = 10.0F;
	public float jumpSpeed = 1.0F;
	public float drownSpeed = 0.5F;
	public float recoverSpeed = 2.0F;
	public float respawnDelay = 1.0F;
    public float speed = 2.0F;
    public float acceleration = 0.9F;
    public float inAirAcceleration = 0.9F;
    public float rotateSpeed = 0.4F;
    public AudioSource sndSource;
    public AudioClip sndJump;
    public AudioClip sndSpawn;
    private float orientation = 0.0F;
	private bool grounded = false;
	private float oxygen = 1.0F;
	private bool dead = false;
	private float respawn = 0.0F;
	private Vector3 velocity = new Vector3(0,0,0);

	public void Start() {
		// Starting through Respawn places the player at the spawn point and plays the spawn sound,
		// so main.spawnPoint must already be set.
		Respawn();
	}

	public void FixedUpdate() {
		var mover = (CharacterController)GetComponent("CharacterController");
		dynamic main = GameObject.Find("Main").GetComponent("main");
		var camera = GameObject.Find("MainCamera").transform;

		if (dead) {
			respawn -= Time.deltaTime;
			if (respawn < 0) {
				Respawn();
			}
		}
		
		if (transform.position.y >= (main.waterLevel - 0.3F)) {
			oxygen += Time.deltaTime*recoverSpeed;
			oxygen = Mathf.Min(1.0F, oxygen);
		} else {
			if (oxygen < 0 && !dead) {
				Die();
			} else {
				oxygen -= Time.deltaTime * drownSpeed;
			}
		}

		var direction = new Vector3(0, 0, 0);
		if (!dead) {
			direction = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			// Normalizing only above length 1 stops diagonal input from moving faster, while
			// partial analog input stays below full speed.
			if (direction.magnitude > 1.0) direction.Normalize();

			// The camera axes are flattened onto the ground plane so that looking up or down does
			// not tilt the movement.
			var forward = new Vector3(camera.forward.x, 0, camera.forward.z).normalized;
			var right = new Vector3(camera.right.x, 0, camera.right.z).normalized;

			direction = right * direction.x + forward * direction.z;
		}

		
		var reqVelocity = direction * speed;

		var newAcceleration = (grounded? acceleration : inAirAcceleration);
		// This is an exponential blend: with acceleration 0.9, velocity moves 90% of the way to
		// the requested speed on each step.
		velocity.x = (reqVelocity.x * newAcceleration) + (velocity.x * (1.0F - newAcceleration));
		velocity.z = (reqVelocity.z * newAcceleration) + (velocity.z * (1.0F - newAcceleration));

		velocity.y = velocity.y + gravity * -1 * Time.deltaTime;

		// Jump
		if (grounded) {
			// Being grounded resets the fall speed on each step, so gravity builds up only in the
			// air; grounded comes from the previous step's Move.
			velocity.y = 0.0F;
			if (Input.GetButton("Jump") && grounded && !dead) {
				velocity.y = velocity.y + jumpSpeed;
                sndSource.PlayOneShot(sndJump);
			}
		}

        
        if (direction.magnitude > 0.1f) {
            // Dealing with bad angles
            var newOrientation = Mathf.Rad2Deg * Mathf.Atan2(direction.x, direction.z);
            // Shifting the target by 360 turns the player the shorter way round: from 350 to 10
            // the target becomes 370, the 0.4 blend gives 358, and the checks below wrap that back
            // into the 0–360 range.
            if (orientation - newOrientation >= 180f) { newOrientation += 360f; }
            if (newOrientation - orientation >= 180f) { newOrientation -= 360f; }
            orientation = newOrientation * rotateSpeed + orientation * (1f - rotateSpeed);
            if (orientation < 0f) { orientation += 360f; }
            if (orientation >= 360f) { orientation -= 360f; }
            transform.rotation = Quaternion.Euler(new Vector3(0, orientation, 0));
        }

        var collisionFlags = mover.Move(velocity * Time.deltaTime);
		grounded = (collisionFlags & CollisionFlags.Below) != 0;
	}

	public void OnControllerColliderHit(ControllerColliderHit hit) {
		if (hit.gameObject.tag == "chest") {
			hit.gameObject.SendMessage("OnPlayerHit", SendMessageOptions.DontRequireReceiver);
		}
	}

	public void Die() {
		dead = true;
		respawn = respawnDelay;
	}

	public void Respawn() {
		dynamic main = GameObject.Find("Main").GetComponent("main");
		transform.position = main.spawnPoint.position;
		velocity = Vector3.zero;
		dead = false;
		oxygen = 1.0F;
        sndSource.PlayOneShot(sndSpawn);
	}
	public void Main() {}
}
