/*
 * Spawns zombies one at a time while the game is in play and GameController allows it. Update
 * starts Spawn when none is running, and Spawn picks the off-screen spawn point nearest the
 * player. It creates a random prefab there with its target and health, registers it with
 * GameController, then holds a two-second pause.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpawnController : MonoBehaviour {
	public Transform targetPos;
	public Transform[] zombiePrefabs;
	public Transform[] spawnPositions;

	/// <summary>
	/// Stays true through the two-second wait, so Update never starts overlapping spawns.
	/// </summary>
	private bool isSpawning;
	
	public int wave = 1;
	public int maxWaves = 5;
	public int zombieHealthToAssign = 3;
	
	void Start () {
		
	}
	
	void Update () {

		if(!isSpawning && GameController.gameState == GameController.GameState.InGame && GameController.AllowedToSpawnZombie())
			StartCoroutine(Spawn());
		
	}
	
	
	IEnumerator Spawn () {

		isSpawning = true;
		
		List<Vector3> positions = new List<Vector3>();
		foreach (Transform t in spawnPositions) {
			Vector3 tempPos = Camera.main.WorldToViewportPoint(t.position);
			// A point qualifies when it lies outside the viewport on x or on y.
			if (tempPos.x > 1 || tempPos.x < 0 || tempPos.y > 1 || tempPos.y < 0) {
				positions.Add (t.position);
			}
		} 
		
		// With no point off screen the flag clears at once, so Update retries next frame.
		if (positions.Count == 0) {
			isSpawning = false;
			yield break;
		}
		
		float closestDistance = float.MaxValue;
		Vector3 spawnPosClosest = positions[0];
		foreach (Vector3 pos in positions) {
			float tempDist = Vector3.Distance(pos, GameController.player.position);
			if (tempDist < closestDistance) {
				closestDistance = tempDist;
				spawnPosClosest = pos;
			}
		}
		
		Transform clone = Instantiate(zombiePrefabs[Random.Range(0, zombiePrefabs.Length)], spawnPosClosest, Quaternion.identity) as Transform;
		clone.GetComponent<ZombieMovement>().player = targetPos;
		clone.GetComponent<ZombieStats>().InitHealth(zombieHealthToAssign);
		GameController.zombies.Add(clone);
		GameController.AddZombie();
		
		yield return new WaitForSeconds(2f);
		
		isSpawning = false;
		
	}
}
