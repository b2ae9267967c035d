/*
 * In-game ammo shop for the weapon in the second equipped slot. It pauses the game while open and
 * refills that weapon's reserve and clip for 2 currency or after a rewarded video. UpdateGraphics
 * hides the offer when that weapon is already full or only one weapon is equipped. OnVideoComplete
 * is hooked to VideoRewardPanel's ammo event in Start and unhooked in OnDisable.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;
using ChartboostSDK;
using UnityEngine.Events;
using UnityEngine.Advertisements;

public class IngameShop : MonoBehaviour {

	public RectTransform shopObject;
	public RectTransform videoBack;
	public RectTransform buyObjects;
	
	public static IngameShop instance;
	public Button backButton;
	public Button buyButton;
	public Button videoRewardButton;
	public Image weaponPreview;
	public Text reloadText;
	public Text videoInfoText;
	private CBLocation myCBLocation = CBLocation.locationFromName("AmmoShop");
	
	
	// Use this for initialization
	void Start () {
		VideoRewardPanel.onVideoCompleteEventAmmo.AddListener (OnVideoComplete);
		instance = this;
		backButton.onClick.AddListener (CloseShop);
		buyButton.onClick.AddListener (OnBuyClickedYesNo);
		videoRewardButton.onClick.AddListener (OpenVideo);

	}

	void OnDisable(){
		VideoRewardPanel.onVideoCompleteEventAmmo.RemoveListener (OnVideoComplete);
	}

	public void OpenShop(){
		StoreCurrencyController.ShowCurrency ();
		shopObject.gameObject.SetActive (true);
		Time.timeScale = 0f;
		UpdateGraphics ();


	}
	
	/// <summary>
	/// Hides videoBack; CloseVideoAd ignores its location argument and does the same.
	/// </summary>
	private void CloseVideo(){

		videoBack.gameObject.SetActive (false);
	}
	
	private void CloseVideoAd(CBLocation location)
	{
		CloseVideo ();		
	}
	
	private void PlayVideo(){
		// Shows a Chartboost rewarded video only when one is available for this location;
		// otherwise the call does nothing.
		if (Chartboost.hasRewardedVideo (myCBLocation)) {
			Chartboost.showRewardedVideo (myCBLocation);
		} 
	}
	
	private void OnBuyClickedYesNo(){
		
		YesNoDialog.OpenDialog (OnBuyClicked, "Continue buying full ammo?");
	}
	
	private void OnBuyClicked(){
		YesNoDialog.CloseWindows ();
		// The refill costs 2 currency; with less, the video offer opens and nothing is charged.
		if (DataController.GetPlayersCurrency()>=2){
			DataController.RemoveCurrenyFromPlayer(2);
			ReloadWeapon ();
			UpdateGraphics ();
			StoreCurrencyController.UpdateCurrency();
		}else{
			WatchVideoCurrencyPopup.ShowDialog(OpenVideo);
		}
	}
	
	private void ReloadWeapon(){
		// The refill resets both the reserve and the clip, filled to the weapon's clip size.
		WeaponController.instance.equippedWeapons[1].amountOfBulletsLeft = WeaponController.instance.equippedWeapons[1].amountOfStartBullets;
		// The clip size comes from reloadAfter at the weapon's current upgrade level, cast to int;
		// e.g. at level 2 the clip becomes reloadAfter[2].
		WeaponController.instance.equippedWeapons[1].bulletsInClip = (int)WeaponController.instance.equippedWeapons[1].reloadAfter[DataController.GetWeaponUpgrade(WeaponController.instance.equippedWeapons[1].weaponType)];
		WeaponController.instance.UpdateBulletText();
		UpdateGraphics();
	}
	
	private void UpdateGraphics(){

		// Only the weapon at index 1 is served; with a single equipped weapon the offer is hidden.
		if (WeaponController.instance.equippedWeapons.Count > 1) {
			Weapon wep = WeaponController.instance.equippedWeapons[1];
			int level = DataController.GetWeaponUpgrade(wep.weaponType);
			// Full means the clip equals the level's clip size and the reserve equals its starting
			// amount; a shortfall in either shows the buy controls.
			if(wep.bulletsInClip == wep.reloadAfter[level] && wep.amountOfBulletsLeft == wep.amountOfStartBullets){
				weaponPreview.sprite = wep.weaponTexture[level];
				weaponPreview.gameObject.SetActive(false);
				reloadText.text = "Ammo clip is full.";
				buyObjects.gameObject.SetActive(false);
			}else{
				buyObjects.gameObject.SetActive(true);
				weaponPreview.gameObject.SetActive(true);
				// Shows the name for the upgrade level, then clip/reserve, e.g. 3/20.
				reloadText.text = wep.weaponNames [level] + ": " + wep.bulletsInClip.ToString () + "/" + wep.amountOfBulletsLeft; 
				weaponPreview.sprite = wep.weaponTexture [level];
			}
		}else{
			weaponPreview.gameObject.SetActive(false);
			reloadText.text = "No ammo refill available for this weapon";
			buyObjects.gameObject.SetActive(false);
		}

	}

	public void CloseShop(){
		StoreCurrencyController.HideCurrency ();
		shopObject.gameObject.SetActive (false);
		Time.timeScale = 1f;
	}
	
	private void OpenVideo(){
		VideoRewardPanel.GetInstance().ShowDialog (VideoRewardPanel.shopAmmoLocation);
	}

	private void OnVideoComplete(){
		VideoRewardPanel.GetInstance().CloseDialog ();
		UpdateGraphics ();
		// The video reward is the same refill as a purchase, without the charge.
		ReloadWeapon ();
	}
}
