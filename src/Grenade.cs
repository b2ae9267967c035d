using UnityEngine;

/// <summary>
/// The distraction grenade: once thrown, every zombie chases it for a while, then the player again.
/// </summary>
public class Grenade : MonoBehaviour {
	public float distractionTime = 5f;

	void Start () {
		foreach (Transform zombie in GameController.zombies) {
			zombie.GetComponent<ZombieMovement>().SetTargetTran(transform);
		}
		Invoke("EndDistraction", distractionTime);
	}

	void EndDistraction () {
		foreach (Transform zombie in GameController.zombies) {
			zombie.GetComponent<ZombieMovement>().SetTargetTran(GameController.player);
		}
		Destroy(gameObject);
	}
}
