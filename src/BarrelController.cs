/*
 * Creates a barrel from the prefab at a given position once a given number of seconds has passed,
 * then points the new barrel's Barrel component at this controller.
 */
using UnityEngine;
using System.Collections;

public class BarrelController : MonoBehaviour {
	public Transform barrelPrefab;

	public void InstantiateNewBarrelAt (Vector3 position, float seconds) {
		StartCoroutine(NewBarrel(position, seconds));
	}

	IEnumerator NewBarrel (Vector3 position, float seconds) {
		yield return new WaitForSeconds(seconds);
		Transform barrel = Instantiate(barrelPrefab, position, Quaternion.identity) as Transform;
		barrel.GetComponent<Barrel>().barrelController = this;
	}
}
