using UnityEngine;

public class Zombie_Explode : MonoBehaviour {
	public Rigidbody[] bodyParts;
	public Transform centerOfExplosion;
	public ParticleSystem explodePS;
	public float explodeSpeed = 6f;
	
	void Start () {
	}

	void Update () {
	}
	
	public void Explode() {
		explodePS.Play ();
		// Retagging the parent marks it dead for any lookups that filter on tag.
		transform.parent.tag = "DeadNPC";
		foreach (Rigidbody bodyPart in bodyParts) {
			// Random.Range with int arguments excludes the upper bound, so each offset is -1, 0 or 1.
			bodyPart.velocity = -transform.forward + new Vector3(Random.Range(-1, 2), Random.Range(-1,2), Random.Range(-1,2)) * explodeSpeed;
		}
		audio.Play ();
		
		Destroy(transform.parent.gameObject, 3f);
	}
}
