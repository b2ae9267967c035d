/*
 * Places the camera at the player plus a fixed offset each LateUpdate, jittered while a
 * ShakeCamera window lasts.
 */
using UnityEngine;

/// <summary>
/// Follows the player from above at a fixed offset.
/// </summary>
public class CameraMovement : MonoBehaviour {
	public Vector3 offset = new Vector3(0, 20, 0);
	public float shakeTime = 0.3f;
	public float shakeAmount = 0.5f;

	private float shakeUntil;

	void LateUpdate () {
		Vector3 shake = Vector3.zero;
		if (Time.time < shakeUntil) {
			// Jitter is on x and z only, each within plus or minus shakeAmount.
			shake = new Vector3(Random.Range(-1f, 1f), 0, Random.Range(-1f, 1f)) * shakeAmount;
		}
		transform.position = GameController.player.position + offset + shake;
	}

	public void ShakeCamera () {
		shakeUntil = Time.time + shakeTime;
	}
}
