/*
 * On the first OnPlayerHit only, plays the "open" animation and the opening sound, makes
 * newSpawnPoint the spawn point of the "main" component on "Main" and calls its GetChest; later
 * hits do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class openchest : MonoBehaviour {
    public Transform newSpawnPoint;
	private bool open = false;
    public AudioSource sndSource;
    public AudioClip sndOpen;

    public void OnPlayerHit() {
        if (!open) {
            open = true;
            animation.Play("open");
            dynamic main = GameObject.Find("Main").GetComponent("main");
            main.spawnPoint = newSpawnPoint;
            main.GetChest();
            sndSource.PlayOneShot(sndOpen);
        }
    }
	public void Main() {}
}
