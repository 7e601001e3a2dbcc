/*
 * Moves a rigidbody back and forth between pointA and pointB on a loop lasting speed seconds,
 * timed by Time.time, and turns it smoothly to face its direction of travel.
 */
using UnityEngine;
using System;

[Serializable]
public class turtle : MonoBehaviour {
	public Transform pointA;
	public Transform pointB;
	public float speed = 5.0F; // seconds for full travel
    public float rotateSpeed = 0.4F;
	private Vector3 velocity = new Vector3(0,0,0);
    private float orientation = 0F;

	public void FixedUpdate() {
		// ratio is the fraction of the current cycle: with speed 5 at time 6.5 it is 0.3, so the
		// first half doubles it to 0.6 of the way from A to B.
		var ratio = (Time.time % speed) / speed;
		var position = new Vector3();
		if (!(ratio > 0.5f)) {
			ratio *= 2;
			position = pointB.position*ratio + pointA.position*(1.0F-ratio);
		} else {
			ratio -= 0.5F;
			ratio *= 2;
			position = pointA.position*ratio + pointB.position*(1.0F-ratio);
		}

        // diff is taken before the move, so it is this step's travel; steps shorter than 0.001
        // units keep the current facing.
        var diff = position - transform.position;

        rigidbody.MovePosition(position);
        if (diff.magnitude > 0.001f) {
            var diffNorm = diff.normalized;
            var newOrientation = Mathf.Rad2Deg * Mathf.Atan2(diffNorm.x, diffNorm.z);
            if (orientation - newOrientation >= 180f) { newOrientation += 360f; }
            if (newOrientation - orientation >= 180f) { newOrientation -= 360f; }
            orientation = newOrientation * rotateSpeed + orientation * (1f - rotateSpeed);
            if (orientation < 0f) { orientation += 360f; }
            if (orientation >= 360f) { orientation -= 360f; }
            rigidbody.MoveRotation(Quaternion.Euler(new Vector3(0, orientation, 0)));
        }
	}
	public void Main() {}
}
