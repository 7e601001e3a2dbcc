/*
 * Level state: water height, current spawn point, and a chest count that GetChest raises by one.
 */
using UnityEngine;
using System;

[Serializable]
public class main : MonoBehaviour {
	public float waterLevel = 0.0F;
	public Transform spawnPoint;
	public int chests = 0;

	public void GetChest() {
		chests++;
	}
	public void Main() {}
}
