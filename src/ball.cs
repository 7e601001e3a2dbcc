/*
 * Drains the ball's oxygen while it sits more than 0.3 units below the water level of the "main"
 * component on "Main", marks it dead once oxygen falls below zero, and after respawnDelay seconds
 * moves it to that component's spawn point with its velocities and oxygen reset. A short downward
 * raycast on each physics step sets the grounded flag.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class ball : MonoBehaviour {
	public float drownSpeed = 0.5F;
	public float recoverSpeed = 2.0F;
	public float respawnDelay = 1.0F;
	private bool grounded = false;
	private float oxygen = 1.0F;
	private bool dead = false;
	private float respawn = 0.0F;

	

	public void Update() {
		dynamic main = GameObject.Find("Main").GetComponent("main");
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
			// Die runs once per drowning, because it checks that the ball is not already dead;
			// while dead, the respawn timer above keeps counting down.
			if (oxygen < 0 && !dead) {
				Die();
			} else {
				oxygen -= Time.deltaTime * drownSpeed;
			}
		}
	}

	public void FixedUpdate() {
		// Inverting the mask makes the 0.35-unit ray skip layers 4 and 8 and hit every other
		// layer.
		var layerMask = 1 << 4 | 1 << 8;
		layerMask = ~layerMask;
		var hit = new RaycastHit();
		if (Physics.Raycast(transform.position, -Vector3.up, out hit, 0.35F, layerMask)) {
			grounded = true;
		} else {
			grounded = false;
		}
	}

	public bool IsGrounded() {
		return grounded;
	}

	public bool IsDead() {
		return dead;
	}

	public void OnControllerColliderHit(ControllerColliderHit hit) {
	}

	public void OnCollisionEnter(Collision hit) {
		if (hit.gameObject.tag == "item") {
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
		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		dead = false;
		oxygen = 1.0F;
	}
	public void Main() {}
}
