/*
 * Shows and hides HUD panels when GameController calls in. TriggerHurt shows the hurt image and
 * restarts a one-shot Invoke, so the image hides hurtTime seconds after the last hit.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's panels: the hurt flash, wave select and game over.
/// </summary>
public class GUIController : MonoBehaviour {
	public GUIIngame guiIngame;
	public Image hurtImage;
	public float hurtTime = 0.3f;
	public Transform wavePanel;
	public Text waveText;
	public Button startWaveButton;
	public Transform gameOverPanel;
	public Text gameOverText;

	void Awake () {
		hurtImage.gameObject.SetActive(false);
		gameOverPanel.gameObject.SetActive(false);
	}

	public void TriggerHurt () {
		hurtImage.gameObject.SetActive(true);
		// Cancelling first means a second hit extends the flash, instead of the first hit's timer
		// cutting it short.
		CancelInvoke("HideHurt");
		Invoke("HideHurt", hurtTime);
	}

	private void HideHurt () {
		hurtImage.gameObject.SetActive(false);
	}

	public void ShowWavePanel (int wave, int maxWaves) {
		wavePanel.gameObject.SetActive(true);
		// Past the last wave there is nothing left to start.
		startWaveButton.gameObject.SetActive(wave <= maxWaves);
		// With maxWaves 5, wave 3 reads "Wave 3 of 5" and wave 6 reads "All waves cleared!".
		waveText.text = wave <= maxWaves ? "Wave " + wave + " of " + maxWaves : "All waves cleared!";
	}

	public void HideWavePanel () {
		wavePanel.gameObject.SetActive(false);
	}

	public void ShowGameOver (int score) {
		// Game over also closes the wave panel, in case the player dies while it is showing.
		wavePanel.gameObject.SetActive(false);
		gameOverPanel.gameObject.SetActive(true);
		gameOverText.text = "Game over! Score: " + score;
	}

	public void LoadMainMenu () {
		Application.LoadLevel("MainMenu");
	}
}
