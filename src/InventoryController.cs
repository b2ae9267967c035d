using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;
using System;
using Soomla.Highway;

[System.Serializable]
public class InventoryController : MonoBehaviour {
	public Sprite backpackSprite;
	public Image[] backpacks;
	public InventoryItemPanelController[] items;
	public Weapon[] weapons;
	
	// Use this for initialization
	void Start () {
		// The pistol is granted on first run and equipped only if nothing else is, so at least one
		// weapon is equipped.
		if(!DataController.GetUnlockedWeapons().Contains((int)WeaponType.Pistol)){
			DataController.SaveWeapon(WeaponType.Pistol);
			
			if(DataController.GetEquippedWeapons().Count == 0){
				DataController.SaveEquippedWeapon(WeaponType.Pistol);
			}
		}
		UpdateGraphics ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void UpdateGraphics(){
		int[] equippedIds = DataController.GetEquippedWeapons().ToArray();
		
		// Every slot is reset to the empty backpack first, so slots past the equipped count show
		// empty.
		for(int i = 0; i < backpacks.Length; i++){
			backpacks[i].sprite = backpackSprite;	
		}
		
		WeaponType[] types = new WeaponType[equippedIds.Length];
		// Saved ints are cast back to WeaponType. Their order decides which backpack slot shows
		// which weapon, and the count must not exceed backpacks.Length.
		for(int i=0; i< equippedIds.Length; i++){
			types[i] = (WeaponType)equippedIds[i];
		}
		
		//loop through selection of avaialble slots
		for(int k=0; k< types.Length; k++){
			//loop through all possible weapons to find best weapon match with current package
			foreach(Weapon w in weapons){
				//check if weapon type matches package weapon type
				if(w.weaponType == types[k]){
					//get corresponding upgrade level
					int upgradeLevel = DataController.GetWeaponUpgrade(w.weaponType);
					//update backpack gui sprite based on upgrade level
					backpacks[k].sprite = w.weaponTexture[upgradeLevel];
					break;
				}else{
					// This empty sprite is overwritten once the matching weapon is reached, and
					// the break stops at that match.
					backpacks[k].sprite = backpackSprite;	
				}
			}
		}		
		
		foreach(InventoryItemPanelController iP in items){
			iP.UpdateGraphics();
		}
	}
	
	public void LoadMainMenu(){
		Application.LoadLevel("MainMenu");
	}
	
	public void LoadGame(){
		Application.LoadLevel("Game");
	}
}
