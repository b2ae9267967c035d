using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the equipped weapons in their saved order and hands the one in hand to Shoot.
/// </summary>
public class WeaponController : MonoBehaviour {
	public static WeaponController instance;
	// The saved upgrade level of the weapon in hand.
	public static int currentWeaponUpgrade;

	public Weapon[] weapons;
	public List<Weapon> equippedWeapons = new List<Weapon>();
	public Shoot shoot;

	private int currentIndex;

	void Awake () {
		instance = this;
		foreach (int id in DataController.GetEquippedWeapons()) {
			foreach (Weapon w in weapons) {
				if ((int)w.weaponType == id) {
					equippedWeapons.Add(w);
				}
			}
		}
		// With nothing saved as equipped, Shoot keeps the weapon it was given.
		if (equippedWeapons.Count > 0) {
			TakeWeapon(0);
		} else {
			currentWeaponUpgrade = DataController.GetWeaponUpgrade(shoot.weapon.weaponType);
		}
	}

	public void SwitchWeapon () {
		if (equippedWeapons.Count > 1) {
			shoot.OnFireRelease();
			TakeWeapon((currentIndex + 1) % equippedWeapons.Count);
			shoot.ChangeBulletColor();
			UpdateBulletText();
		}
	}

	private void TakeWeapon (int index) {
		currentIndex = index;
		shoot.weapon = equippedWeapons[index];
		currentWeaponUpgrade = DataController.GetWeaponUpgrade(shoot.weapon.weaponType);
	}

	public void UpdateBulletText () {
		GameController.guiController.guiIngame.UpdateBulletText(shoot.weapon.bulletsInClip, shoot.weapon.amountOfBulletsLeft, shoot.weapon.weaponType);
	}
}
