using UnityEngine;

public class Droptable : MonoBehaviour {
	public static Droptable instance;
	public Transform[] drops;
	// The chance, from 0 to 1, that a killed zombie leaves a pickup.
	public float dropChance = 0.3f;

	void Awake () {
		instance = this;
	}

	public void SpawnDrop (Vector3 position) {
		if (Random.value < dropChance) {
			Instantiate(drops[Random.Range(0, drops.Length)], position, Quaternion.identity);
		}
	}
}
