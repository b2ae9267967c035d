/*
 * Shows a weapon's tiers in a panel reached through a single scene instance. ShowWeaponTree stores
 * the weapon, rebinds the buy and upgrade buttons, plays the Enable animations and fills the
 * slots. UpdateGraphics then picks which buttons and owned badges show from DataController's
 * unlocked list and upgrade level. Close clears the weapon and hides the panel.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.Events;

public class Weapon_Tree : MonoBehaviour {

	/// <summary>
	/// Set in Start, so GetInstance returns null and logs an error until this component has
	/// started.
	/// </summary>
	private static Weapon_Tree instance;


	public Animator[] popUpAnimations;
	
	public Text[] weaponNames;
	public Image[] weaponImages;
	public Image[] ownedImages;
	public Text[] weaponText;
	public Text[] priceText;
	
	public Button buyButton;
	public Button upgradeButton;
	public Button closeButton;


	public GameObject panelObject;
	public GameObject scrollAbleObject;
	
	public Color transparantColor;
	public Color normalColor;

	public Weapon currentWeapon;
		
	void Start() {
		instance = this;

		closeButton.onClick.AddListener (Close);

		// Closing right away makes the panel start hidden with its scrollable items collapsed.
		Close ();
	}

	public static Weapon_Tree GetInstance() {
		if (instance) {
			return instance;
		} else {
			Debug.LogError("Weapon tree not isntanciated in scene!!");
			return null;
		}
	}

	public void ShowWeaponTree(Weapon weapon, UnityAction onBuyClicked, UnityAction onUpgradeClicked) {
		panelObject.SetActive (true);

		this.currentWeapon = weapon;

		// Clearing first keeps the actions bound for a previously shown weapon from also firing on
		// the next click.
		buyButton.onClick.RemoveAllListeners ();
		upgradeButton.onClick.RemoveAllListeners ();

		buyButton.onClick.AddListener (onBuyClicked);
		upgradeButton.onClick.AddListener (onUpgradeClicked);

		for (int i = 0; i < panelObject.transform.childCount; i++) {
			Animator anim = panelObject.transform.GetChild (i).GetComponent<Animator> ();
				
			if (anim) {
				anim.SetTrigger("Enable");
			}
		}

		UpdateGraphics ();

		// The scrollable items get their Enable trigger 0.3 seconds after the panel's direct
		// children, so they animate in second.
		Invoke ("ItemsAnimationOnDelay", 0.3f);
	}
	
	public void ItemsAnimationOnDelay () {
		for (int i = 0; i < scrollAbleObject.transform.childCount; i++) {
			Animator anim = scrollAbleObject.transform.GetChild (i).GetComponent<Animator> ();
				
			if (anim) {
				anim.SetTrigger("Enable");
			}
		}
	}

	public void UpdateGraphics () {
		ownedImages [1].gameObject.SetActive (false);

		// The name, image, text and price arrays are indexed by tier, so each needs at least as
		// many entries as the weapon has textures.
		for (int i = 0; i < currentWeapon.weaponTexture.Length; i++) {
			weaponImages[i].sprite = currentWeapon.weaponTexture[i];
			weaponText[i].text = currentWeapon.weaponDiscription[i];
			weaponNames[i].text = currentWeapon.weaponNames[i];
			priceText[i].text = currentWeapon.weaponPrices[i].ToString();
			
			
		}
		
		if (DataController.GetUnlockedWeapons ().Contains ((int)currentWeapon.weaponType)) {
			ownedImages[0].gameObject.SetActive(true);
			buyButton.gameObject.SetActive(false);

			upgradeButton.image.color = normalColor;
			
			int lvl = DataController.GetWeaponUpgrade(currentWeapon.weaponType);
			// Any upgrade level above zero counts as upgraded: the upgrade button is hidden and
			// the second owned badge is shown.
			if(lvl > 0) {
				upgradeButton.gameObject.SetActive(false);
				ownedImages[1].gameObject.SetActive(true);
			} else {
				upgradeButton.gameObject.SetActive(true);
				ownedImages[1].gameObject.SetActive(false);
			}
		} else {
			buyButton.gameObject.SetActive(true);
			ownedImages[0].gameObject.SetActive(false);

			// An unowned weapon still shows the upgrade button, but tinted with the transparent
			// color.
			upgradeButton.image.color = transparantColor;

			upgradeButton.gameObject.SetActive(true);
		}

	}
		
	public void Close () {
		this.currentWeapon = null;
		
		for (int i = 0; i < scrollAbleObject.transform.childCount; i++) {
			Animator anim = scrollAbleObject.transform.GetChild (i).GetComponent<Animator> ();

			if (anim) {
				anim.SetTrigger("Disable");
			}

			// Zero x and y scale keeps each item invisible until its Enable animation runs again.
			anim.transform.localScale = new Vector3(0, 0, 1f);
		}
		panelObject.SetActive (false);
	}
}
