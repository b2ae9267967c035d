using UnityEngine;

/// <summary>
/// A pooled bullet: it damages the first zombie it meets and goes back to the pool.
/// </summary>
public class Bullet : MonoBehaviour {
	public float damage;

	void OnTriggerEnter (Collider col) {
		if (col.transform.tag == "NPC") {
			col.GetComponent<ZombieStats>().TakeDamage(damage);
			gameObject.SetActive(false);
		}
	}
}
