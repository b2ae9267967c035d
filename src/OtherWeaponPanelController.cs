/*
 * Store panel for a grenade item: shows its first name, price, image and description plus the
 * owned count, and on a confirmed purchase charges currency and adds one grenade.
 */
using UnityEngine;
using UnityEngine.UI;

public class OtherWeaponPanelController : MonoBehaviour {

	public Weapon weapon;
	public Button buyButton;
	public Image previewImage;
	public Text nameText;
	public Text amountText;
	public Text descriptionText;
	public Text priceText;

	// Use this for initialization
	void Start () {
		UpdateGraphics();
		buyButton.onClick.AddListener(BuyGrenadeWithYesNo);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void BuyGrenadeWithYesNo(){
		// The purchase runs only through the dialog's confirm callback.
		YesNoDialog.OpenDialog(BuyGrenade,"Continue buying grenade?");
	}



	void BuyGrenade(){
		YesNoDialog.CloseWindows();
		// Too little currency opens a warning popup and charges nothing; on success the count
		// label refreshes through UpdateGraphics.
		if(DataController.GetPlayersCurrency() >= weapon.weaponPrices[0]){
			DataController.RemoveCurrenyFromPlayer(weapon.weaponPrices[0]);
			DataController.AddGrenadeAmount(weapon.weaponType,1);
			StoreCurrencyController.UpdateCurrency();
			SoundButtonManager.PlayCashSound();
			UpdateGraphics();
		}else{
			Warning_PopUp.GetInstance().Open();
		}
	}

	void UpdateGraphics(){
		priceText.text = "x "+weapon.weaponPrices[0];
		nameText.text = weapon.weaponNames[0];
		previewImage.sprite = weapon.weaponTexture[0];
		descriptionText.text = weapon.weaponDiscription[0];
		amountText.text = "x "+DataController.GetGrenadeAmount(weapon.weaponType);
	}
}
