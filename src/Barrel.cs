/*
 * A barrel that, once struck by particles or another barrel's blast, turns its box collider into a
 * growing trigger that damages zombies and the player and sets off other barrels. Explode hides
 * the barrel, plays sound and particles, destroys it after five seconds and asks the controller
 * for a replacement. Update then grows the trigger each frame.
 */
using UnityEngine;

public class Barrel : MonoBehaviour {

	public float explosionDamage = 50;
	public Vector3 explosionSize = new Vector3(8.0f, 8.0f, 8.0f);
	public float explosionSpeed = 8.0f;
	public BarrelController barrelController;
	public ParticleSystem ps;

	private BoxCollider boxCol;
	private bool isExploding = false;
	private bool isHit = false;

	void Awake() {
		boxCol = GetComponent<BoxCollider> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(isExploding) {
			if(boxCol) {
				boxCol.size = Vector3.Lerp(boxCol.size, explosionSize, Time.deltaTime * explosionSpeed);
				// Only the x axis is compared; within 0.1 of the target, the collider is removed
				// and the blast stops reaching anything.
				if(Mathf.Abs(boxCol.size.x - explosionSize.x) < 0.1f) {
					Destroy(boxCol);
				}
			}
		}
	}

	public void Explode() {
		// Both flags let Explode run only once, so barrels that set each other off do not keep
		// re-exploding.
		if(!isExploding && !isHit) {
			isHit = true;
			boxCol.isTrigger = true;
			isExploding = true;
			renderer.enabled = false;
			audio.Play();
			ps.Play();
			Destroy(gameObject, 5.0f);
			barrelController.InstantiateNewBarrelAt(transform.position, 10);
		}
	}

	void OnTriggerEnter(Collider col) {
		string colTag = col.transform.tag;
		
		if(colTag == "NPC") {
			col.GetComponent<ZombieStats>().TakeDamage(explosionDamage);
		}
		else if(colTag == "Player") {
			GameController.guiController.TriggerHurt();
			GameController.DamagePlayer((int)explosionDamage);
			Camera.main.GetComponent<CameraMovement>().ShakeCamera();
		}
		else if(colTag == "Barrel") {
			Debug.Log("Barrel hit barrel!");
			col.GetComponent<Barrel>().Explode();
		}
	}

	void OnParticleCollision(GameObject other) {
		Explode ();
	}
}
