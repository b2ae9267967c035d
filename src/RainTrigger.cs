/*
 * Plays the attached particle system while an object tagged Player is inside this trigger, and
 * stops it on exit.
 */
using UnityEngine;

public class RainTrigger : MonoBehaviour {

	private ParticleSystem ps;

	// Use this for initialization
	void Start () {
		ps = GetComponent<ParticleSystem> ();
	}
	
	void OnTriggerEnter(Collider col){
		if (col.transform.tag == "Player") {
			ps.Play();
		}
	}

	void OnTriggerExit(Collider col){
		if (col.transform.tag == "Player") {
			ps.Stop ();
		}
	}

}
