using UnityEngine;

/// <summary>
/// One weapon's settings, each array indexed by upgrade level, and its ammunition.
/// </summary>
public class Weapon : MonoBehaviour {
	public WeaponType weaponType;
	public string[] weaponNames;
	public string[] weaponDiscription;
	public Sprite[] weaponTexture;
	// [0] buys the weapon, [level + 1] upgrades it to the next level.
	public int[] weaponPrices;
	public float[] damage;
	public float[] shootTime;
	public float[] reloadTime;
	// The clip size.
	public float[] reloadAfter;
	public AudioClip[] audioClip;
	public AudioClip[] reloadClip;
	public Color[] bulletColor;
	public int maxWeaponUpgrades;
	public int amountOfStartBullets;
	public int amountOfBulletsLeft;
	public int bulletsInClip;

	/// <summary>
	/// Fills the clip from the reserve. The pistol's reserve is endless, so it is not spent.
	/// </summary>
	public void ReloadWeapon() {
		int missing = System.Math.Max(0, (int)reloadAfter[WeaponController.currentWeaponUpgrade] - bulletsInClip);
		if (weaponType != WeaponType.Pistol) {
			missing = System.Math.Min(missing, amountOfBulletsLeft);
			amountOfBulletsLeft -= missing;
		}
		bulletsInClip += missing;
	}
}
