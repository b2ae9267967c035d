/*
 * State lives in statics so other scripts can call in without a reference, and Awake resets it on
 * each scene load. StartWave sets the wave's size from the spawner's wave number.
 * AllowedToSpawnZombie and AddZombie then gate and count spawns, and AddDeadZombie counts kills
 * until the wave's size is reached. At that point it advances the spawner and returns to
 * WaveSelect. DamagePlayer switches to GameOver the first time the player is no longer alive and
 * stops every tracked zombie.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Runs the waves, the player's health and the score of this game.
/// </summary>
public class GameController : MonoBehaviour {
	public enum GameState {
		WaveSelect,
		InGame,
		GameOver
	}

	public static GameController gameController;
	public static GUIController guiController;
	public static GameState gameState;
	public static Transform player;
	public static List<Transform> zombies = new List<Transform>();

	public PlayerController playerController;
	public DropType tempDropActivated = DropType.None;
	public GUIController gui;
	public SpawnController spawnController;
	public Shoot shoot;
	public LoadingScreen loadingScreen;
	// A wave holds this many zombies for each wave number.
	public int zombiesPerWave = 5;
	public float tempDropTime = 10f;

	private static int zombiesInWave;
	private static int zombiesSpawned;
	private static int zombiesAlive;
	private static int zombiesKilled;
	private static int score;

	void Awake () {
		gameController = this;
		guiController = gui;
		player = playerController.transform;
		// Statics outlive the scene, so without this reset a reloaded game would start with the
		// previous game's zombie list, counts and score.
		zombies.Clear();
		gameState = GameState.WaveSelect;
		score = 0;
		zombiesInWave = zombiesSpawned = zombiesAlive = zombiesKilled = 0;
		// The loading screen shows until Shoot has pooled its bullets.
		loadingScreen.Enable(true);
		shoot._onBulletsPooled = OnBulletsPooled;
	}

	void Start () {
		// A zero-damage call only shows the starting health on the HUD.
		DamagePlayer(0);
		guiController.ShowWavePanel(spawnController.wave, spawnController.maxWaves);
	}

	private void OnBulletsPooled () {
		shoot.ChangeBulletColor();
		loadingScreen.Enable(false);
	}

	public void StartWave () {
		// Wave 3 with zombiesPerWave 5 allows 15 spawns and needs 15 kills.
		zombiesInWave = zombiesPerWave * spawnController.wave;
		zombiesSpawned = zombiesKilled = 0;
		gameState = GameState.InGame;
		guiController.HideWavePanel();
	}

	public static bool AllowedToSpawnZombie () {
		// This counts spawns, not living zombies: once 15 of 15 have spawned, no more come, even
		// while some are still alive.
		return zombiesSpawned < zombiesInWave;
	}

	public static void AddZombie () {
		zombiesSpawned++;
		zombiesAlive++;
	}

	public static void RemoveZombie () {
		zombiesAlive--;
	}

	public static void AddDeadZombie () {
		zombiesKilled++;
		// Requiring InGame means kills made after the wave ended, or after game over, cannot
		// advance the wave again.
		if (gameState == GameState.InGame && zombiesKilled >= zombiesInWave) {
			SpawnController spawner = gameController.spawnController;
			// The next wave is one higher, and the spawner's health value for new zombies rises by
			// one.
			spawner.wave++;
			spawner.zombieHealthToAssign++;
			gameState = GameState.WaveSelect;
			guiController.ShowWavePanel(spawner.wave, spawner.maxWaves);
		}
	}

	/// <summary>
	/// A negative amount heals. When the player dies the zombies stop and the game is over.
	/// </summary>
	public static void DamagePlayer (int amount) {
		PlayerController pc = gameController.playerController;
		pc.DealDamage(amount);
		guiController.guiIngame.UpdateHealth(pc.health, pc.maxHealth);
		// The GameOver check makes this branch run once. Later hits still update the health bar
		// but do not repeat it.
		if (!PlayerController.isAlive && gameState != GameState.GameOver) {
			gameState = GameState.GameOver;
			foreach (Transform zombie in zombies) {
				// Both the movement script and the NavMeshAgent are turned off, so the zombies no
				// longer move.
				zombie.GetComponent<ZombieMovement>().enabled = false;
				zombie.GetComponent<NavMeshAgent>().enabled = false;
			}
			guiController.ShowGameOver(score);
		}
	}

	public static void AddScore (int amount) {
		score += amount;
		guiController.guiIngame.UpdateScoreText(score);
	}

	public void ActivateTempPerk (DropType dropType) {
		// A new pickup replaces the active one and restarts the full tempDropTime, 10 seconds by
		// default.
		tempDropActivated = dropType;
		CancelInvoke("EndTempPerk");
		Invoke("EndTempPerk", tempDropTime);
	}

	private void EndTempPerk () {
		tempDropActivated = DropType.None;
	}

	public void UnPause () {
		// Sets timeScale back to 1, undoing any pause that slowed or stopped time.
		Time.timeScale = 1f;
	}
}
