/*
 * In-game health shop that pauses the game while open. It sells up to three single health points,
 * each for 2 currency or one rewarded video, then offers a paid full-health purchase. The count is
 * a static field reset in Start and read through CurrentUpgrade. UpdateGraphics picks which
 * controls to show from the player's health and that count.
 */
using UnityEngine;
using UnityEngine.UI;
using Soomla;
using Soomla.Store;
using ChartboostSDK;
using UnityEngine.Events;

public class InGameShopHealth : MonoBehaviour {
	private static InGameShopHealth instance;
	public Transform shopPanel;
	public Transform buyButtons;
	public float healthUpgradeIncrement;
	private static int currentUpgrade;
	public SliderController hpSlidercontroller;
	public IAPController iapController;
	
	public Button buyButton;
	public Button backButton;
	public Button videoRewardButton;
	public Button fullHealthButton;
	
	public Text videoInfoText;
	public Text upgradeText;
	
	private CBLocation myCBLocation = CBLocation.locationFromName("HealthShop");
	
	// Use this for initialization
	void Start () {
		Debug.Log ("MY NEW CBLOCATION: " + myCBLocation.ToString ());
		VideoRewardPanel.onVideoCompleteEventHealth.AddListener (OnVideoComplete);
		currentUpgrade = 0;
		instance = this;
		buyButton.onClick.AddListener (BuyUpgradeWithCurrencyYesNo);
		backButton.onClick.AddListener (CloseShop);
		videoRewardButton.onClick.AddListener (OpenVideo);
		fullHealthButton.onClick.AddListener (BuyFullHealthUpgradeYesNo);
		UpdateGraphics ();
		
	}
	void OnEnable(){
	}
	
	void OnDisable(){
		// Pairs with the AddListener in Start; OnEnable adds nothing back.
		VideoRewardPanel.onVideoCompleteEventHealth.RemoveListener (OnVideoComplete);
	}
	
	public static InGameShopHealth GetInstance () {
		if (instance) {	
			return instance;
		}
		Debug.LogError ("Health shop controller not in scene");
		return null;
	}

	public void BuyFullHealthUpgrade(){
		// The callback replaces any earlier onBoughtEvent listener and shows the success dialog
		// once the store reports the purchase.
		iapController.BuySkullsPackage (IAPController.SkullPackageSize.FullHealth, OnFullHealthBought);
	}

	private void OnFullHealthBought(){
		WarningPurchaseError.GetInstance ().OpenDialog ("Successfully restored full health!");
	}

	public void BuyFullHealthUpgradeYesNo(){
		YesNoDialog.OpenDialog (BuyFullHealthUpgrade, "You are about to buy full health for $0.99. Continue?");
	}
	
	public static int CurrentUpgrade {
		get {
			return currentUpgrade;
		}
	}
	
	public void BuyUpgradeWithCurrencyYesNo(){
		
		YesNoDialog.OpenDialog (BuyUpgradeWithCurrency, "Continue buying 1 health?");
	}
	
	public void BuyUpgradeWithCurrency(){
		// Closes the confirmation before BuyUpgrade, which may open the video popup.
		YesNoDialog.CloseWindows ();
		BuyUpgrade (true);
	}

	public void BuyUpgrade(bool withCurrency){
		// At three upgrades nothing happens, not even a refresh; only Start resets the counter.
		if (currentUpgrade < 3) {
			if(withCurrency){
				// Costs 2 currency; e.g. with 3 the player pays 2, keeps 1, and the counter goes
				// from 0 to 1, shown as 1/3.
				if (DataController.GetPlayersCurrency()>=2){
					DataController.RemoveCurrenyFromPlayer(2);
					StoreCurrencyController.UpdateCurrency();
					currentUpgrade++;
					GameController.DamagePlayer(-1);
				}else{
					// With too little currency the count stays unchanged and a video is offered
					// instead.
					WatchVideoCurrencyPopup.ShowDialog(OpenVideo);
				}
			}else{
				currentUpgrade++;
				GameController.DamagePlayer(-1);
			}
		
			UpdateGraphics ();
		}
	}
	
	
	void UpdateGraphics(){
		hpSlidercontroller.SetMaxSliderValue (GameController.gameController.playerController.maxHealth);
		
		// Full health is checked before the cap, hiding both ways to buy.
		if (GameController.gameController.playerController.health >= GameController.gameController.playerController.maxHealth) {
			fullHealthButton.gameObject.SetActive(false);
			buyButtons.gameObject.SetActive (false);
			upgradeText.text = "Your health is full!";
		}else if (currentUpgrade >= 3) {
			buyButtons.gameObject.SetActive (false);
			fullHealthButton.gameObject.SetActive(true);
			upgradeText.text = "Out of health packages, restore to full health with the button below.";
		}else{
			// fullHealthButton is not touched here, so it keeps the state an earlier call left.
			buyButtons.gameObject.SetActive (true);
			
			
			
			upgradeText.text = currentUpgrade.ToString() + "/3";
		}
		
		hpSlidercontroller.SetSliderValue (GameController.gameController.playerController.health);
	}
	
	public void OpenShop(){
		// A time scale of 0 freezes time-scaled gameplay while the shop is open; CloseShop
		// restores 1.
		Time.timeScale = 0f;
		shopPanel.gameObject.SetActive (true);
		StoreCurrencyController.ShowCurrency ();
		UpdateGraphics ();
	}
	
	public void CloseShop(){
		Time.timeScale = 1f;
		shopPanel.gameObject.SetActive (false);
		StoreCurrencyController.HideCurrency ();
	}

	private void OpenVideo(){
		VideoRewardPanel.GetInstance().ShowDialog (VideoRewardPanel.shopHealthLocation);
	}

	private void OnVideoComplete(){
		VideoRewardPanel.GetInstance().CloseDialog ();
		UpdateGraphics ();
		// Grants the free point; BuyUpgrade refreshes the display again afterwards.
		BuyUpgrade (false);
	}
}
