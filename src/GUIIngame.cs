/*
 * Keeps the HUD texts current: callers push health, ammo and score, while the reloading and pickup
 * texts show for a time and then hide through a timed Invoke.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The HUD's texts: health, skulls, bullets, grenades, reloading and pickup messages.
/// </summary>
public class GUIIngame : MonoBehaviour {
	public Text grenadeAmount;
	public Text bulletText;
	public Text reloadingText;
	public Text tempPerkText;
	public Text scoreText;
	public Text healthText;
	public float tempPerkTextTime = 3f;

	void Awake () {
		reloadingText.gameObject.SetActive(false);
		tempPerkText.gameObject.SetActive(false);
	}

	void Start () {
		UpdateScoreText(0);
	}

	/// <summary>
	/// With 6 in the clip and 30 in reserve, a non-pistol weapon reads "6 / 30"; the pistol reads
	/// "6 / inf".
	/// </summary>
	public void UpdateBulletText (int clip, int reserve, WeaponType weaponType) {
		// The pistol's reserve is endless.
		bulletText.text = clip + " / " + (weaponType == WeaponType.Pistol ? "inf" : reserve.ToString());
	}

	public void ShowReloadingText (float seconds) {
		reloadingText.gameObject.SetActive(true);
		// Cancelling first makes a repeat call restart the full delay, instead of the older
		// pending hide cutting the new display short.
		CancelInvoke("HideReloadingText");
		Invoke("HideReloadingText", seconds);
	}

	private void HideReloadingText () {
		reloadingText.gameObject.SetActive(false);
	}

	public void ShowTempPerkText (string text) {
		tempPerkText.text = text;
		tempPerkText.gameObject.SetActive(true);
		CancelInvoke("HideTempPerkText");
		Invoke("HideTempPerkText", tempPerkTextTime);
	}

	private void HideTempPerkText () {
		tempPerkText.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the saved skull balance, whatever score is passed.
	/// </summary>
	public void UpdateScoreText (int score) {
		scoreText.text = DataController.GetPlayersCurrency().ToString();
	}

	public void UpdateHealth (int health, int maxHealth) {
		healthText.text = "Health " + health + " / " + maxHealth;
	}
}
