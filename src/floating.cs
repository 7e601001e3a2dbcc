/*
 * Bobs the object up and down around the position it had at Start, with amplitude as the height
 * and frequency added to the sine phase on every physics step.
 */
using UnityEngine;
using System;

[Serializable]
public class floating : MonoBehaviour {
    public float amplitude = 0.02f;
    public float frequency = 0.1f;
    private float phase = 0F;
    private Vector3 basePos;

    // Use this for initialization
    public void Start() {
        basePos = transform.position;
    }
    	

    public void FixedUpdate() {
        phase += frequency;
        transform.position = basePos + new Vector3(0, amplitude * Mathf.Sin(phase), 0);
    }
	public void Main() {}
}
