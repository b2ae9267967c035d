/*
 * Inventory panel for one weapon: shows its name and image for the current upgrade level and
 * toggles whether it is equipped. Up to two weapons can be equipped, and unequipping the last one
 * is refused. Locked weapons show a buy button that loads the Store scene. The pistol gets no
 * button listeners and is labelled as always equipped.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Soomla;
using Soomla.Store;
using Soomla.Highway;

public class InventoryItemPanelController : MonoBehaviour {
	public Weapon weapon;
	public Button equipButton;
	public Button buyButton;
	public Text nameText;
	public Image imagePreview;
	public Color equipColor, unequipColor;


	// Use this for initialization
	void Start () {
		if (weapon.weaponType == WeaponType.Pistol) {
			buyButton.gameObject.SetActive (false);
		} else {
			equipButton.onClick.AddListener (OnEquipButtonClicked);
			buyButton.onClick.AddListener (OnBuyButtonClicked);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	private void OnEquipButtonClicked(){

		if (DataController.GetEquippedWeapons ().Contains ((int)weapon.weaponType)) {
			//item is equipped
			if (DataController.GetEquippedWeapons().Count > 1){
				//at least two equipped
				DataController.RemoveEquippedWeapon(weapon.weaponType);
			}else{
				//only one equipped
			}
		} else {
			//item is not equipped
			if(DataController.GetEquippedWeapons().Count < 2){
				//less than 2 is equipped, we can slot new weapon in
				DataController.SaveEquippedWeapon(weapon.weaponType);
			}else{
				//we already have two equipped, need to replace
				DataController.RemoveEquippedWeapon((WeaponType)DataController.GetEquippedWeapons()[1]);
				// With two already equipped, the weapon at index 1 is swapped out, so the first
				// slot is kept.
				DataController.SaveEquippedWeapon(weapon.weaponType);
			}
		}
		
		// Calls UpdateGraphics on every component of this object and its ancestors, refreshing
		// this panel and any parent that defines it.
		SendMessageUpwards ("UpdateGraphics");
	}
	
	private void OnBuyButtonClicked(){
		Application.LoadLevel("Store");
	}
	
	public void UpdateGraphics(){
		int upgradeLevel = DataController.GetWeaponUpgrade(weapon.weaponType);
		nameText.text = weapon.weaponNames [upgradeLevel];
		imagePreview.sprite = weapon.weaponTexture [upgradeLevel];
		// Name and image above are set whether or not the weapon is unlocked; only the buttons
		// depend on it.
		if (DataController.GetUnlockedWeapons ().Contains ((int)weapon.weaponType)) {
			equipButton.gameObject.SetActive(true);
			buyButton.gameObject.SetActive(false);
			if (DataController.GetEquippedWeapons ().Contains ((int)weapon.weaponType)) {

				equipButton.GetComponentInChildren<Text>().text = "Unequip";
				equipButton.image.color = unequipColor;
			} else {

				equipButton.GetComponentInChildren<Text> ().text = "equip";
				equipButton.image.color = equipColor;	
			}
		} else {
			equipButton.gameObject.SetActive(false);
			buyButton.gameObject.SetActive(true);
		}

		if (weapon.weaponType == WeaponType.Pistol) {
			// This is set after the branch above, so for the pistol it replaces the equip or
			// Unequip label.
			equipButton.GetComponentInChildren<Text>().text = "Always equipped";
		}
	}
}
