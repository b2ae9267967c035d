/*
 * Currency, per-weapon upgrade levels, perk ranks and grenade counts are single int keys, while
 * the unlocked and equipped lists go through GetList and SetList. Every write passes through
 * SetInt or SetList, and both call PlayerPrefs.Save, so a change is written out before the call
 * returns.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The player's progress, kept in PlayerPrefs so it lasts across scenes and runs. Weapon lists are
/// saved as comma-separated WeaponType ints, in the order they were added.
/// </summary>
public static class DataController {

	public static int GetPlayersCurrency() {
		return PlayerPrefs.GetInt("Currency");
	}

	public static void AddCurrenyToPlayer(int amount) {
		SetInt("Currency", GetPlayersCurrency() + amount);
	}

	public static void RemoveCurrenyFromPlayer(int amount) {
		AddCurrenyToPlayer(-amount);
	}

	public static List<int> GetUnlockedWeapons() {
		return GetList("UnlockedWeapons");
	}

	public static List<int> GetEquippedWeapons() {
		return GetList("EquippedWeapons");
	}

	public static void SaveWeapon(WeaponType weaponType) {
		AddToList("UnlockedWeapons", weaponType);
	}

	public static void SaveEquippedWeapon(WeaponType weaponType) {
		AddToList("EquippedWeapons", weaponType);
	}

	public static void RemoveEquippedWeapon(WeaponType weaponType) {
		List<int> equipped = GetEquippedWeapons();
		// List.Remove drops only the first match. That is enough because AddToList never stores a
		// weapon twice. A weapon that is not in the list leaves it unchanged, but the list is
		// still saved.
		equipped.Remove((int)weaponType);
		SetList("EquippedWeapons", equipped);
	}

	public static int GetWeaponUpgrade(WeaponType weaponType) {
		// The key joins the prefix and the enum's name, so WeaponType.ShotGun gives
		// "WeaponUpgradeShotGun". A level that was never saved reads as 0.
		return PlayerPrefs.GetInt("WeaponUpgrade" + weaponType);
	}

	public static void UpgradeWeapon(int level, WeaponType weaponType) {
		SetInt("WeaponUpgrade" + weaponType, level);
	}

	public static int GetPerkRank(PerkType perkType) {
		return PlayerPrefs.GetInt("PerkRank" + perkType);
	}

	public static void UpgradePerk(int rank, PerkType perkType) {
		SetInt("PerkRank" + perkType, rank);
	}

	public static int GetGrenadeAmount(WeaponType weaponType) {
		return PlayerPrefs.GetInt("GrenadeAmount" + weaponType);
	}

	public static void AddGrenadeAmount(WeaponType weaponType, int amount) {
		SetInt("GrenadeAmount" + weaponType, GetGrenadeAmount(weaponType) + amount);
	}

	private static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	private static List<int> GetList(string key) {
		List<int> list = new List<int>();
		// An unsaved key reads as an empty string, which Split turns into one empty piece. The
		// check skips that piece, so the result is an empty list. A saved "1,3" gives [1, 3].
		foreach (string id in PlayerPrefs.GetString(key).Split(',')) {
			if (id != "") {
				list.Add(int.Parse(id));
			}
		}
		return list;
	}

	private static void SetList(string key, List<int> list) {
		// [1, 3] is stored as "1,3", and an empty list is stored as an empty string, which GetList
		// reads back as empty.
		PlayerPrefs.SetString(key, string.Join(",", list));
		PlayerPrefs.Save();
	}

	// A weapon is never saved twice in one list.
	private static void AddToList(string key, WeaponType weaponType) {
		List<int> list = GetList(key);
		if (!list.Contains((int)weaponType)) {
			list.Add((int)weaponType);
			SetList(key, list);
		}
	}
}
