/*
 * Drives a rigidbody from the input axes on each physics step: Vertical pushes it along its local
 * forward axis scaled by accelForce, and Horizontal turns it about world up scaled by torque.
 */
using UnityEngine;
using System;

[Serializable]
public class hovercraft : MonoBehaviour {
	public float accelForce = 100.0F;
	public float torque = 100.0F;
	private bool dead = false; // :(


	public void FixedUpdate() {
        if (!dead)
        {
            rigidbody.AddForce(transform.TransformDirection(new Vector3(0, 0, 1)) * accelForce * Input.GetAxis("Vertical"));
            rigidbody.AddTorque(Vector3.up * torque * Input.GetAxis("Horizontal"));
        }
	}
	public void Main() {}
}
