/*
 * Orbits the camera around target at a fixed distance, turning with mouse motion scaled by
 * orbitSpeed and frame time. Pitch is clamped to ±80 degrees, and if the orbit would put the
 * camera below minAltitude it is raised to that height and re-aimed at the target.
 */
using UnityEngine;
using System;
using System.Linq;

[Serializable]
public class camera : MonoBehaviour {
	public GameObject target;
	public float distance = 10.0F;
	public float orbitSpeed = 10.0F;
	public float moveForce = 10.0F;
	public float jumpSpeed = 1.0F;
	public float groundDrag = 5.0F;
	public Vector3 rot = new Vector3(0, 0, 0);
    public float minAltitude = 10.0F;
	

	public void Update() {
        rot += new Vector3(Input.GetAxis("Mouse Y"), Input.GetAxis("Mouse X"), 0) * Time.deltaTime * orbitSpeed;
        rot.x = Mathf.Min(80, rot.x);
        rot.x = Mathf.Max(-80, rot.x);

        transform.localRotation = Quaternion.Euler(rot);
		transform.position = target.transform.position + transform.TransformDirection(new Vector3(0,0,-1)) * distance;

        if (transform.position.y < minAltitude) {
            Vector3 v = transform.position;
            v.y = minAltitude;
            transform.position = v;
            transform.LookAt(target.transform.position);
        }
	}
	public void Main() {}
}
