/*
 * Shop panel for one weapon: it shows the sprite, name and a status line for the saved upgrade
 * level, and buys or upgrades the weapon through the weapon tree popup and a yes/no dialog. Awake
 * also makes sure the pistol is owned, and equipped when nothing else is. Buying and upgrading run
 * as coroutines that spread the charge, save and refresh steps over frames. allowedToBuy is false
 * while one runs, so a second confirmation in that window is ignored.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopWeaponPanelController : MonoBehaviour
{
    public Weapon weapon;

    public Button buyButton;
    public Text weaponName;
    public Image previewImage;
    public Image ownedImage;
    public Button openWeaponTreeButton;
    public Text descriptionText;
    public ShopController shopController;

    private bool allowedToBuy = true;

    private void Awake()
    {
        //give the player a default weapon
        if (weapon.weaponType == WeaponType.Pistol && !DataController.GetUnlockedWeapons().Contains((int)WeaponType.Pistol))
        {
            DataController.SaveWeapon(WeaponType.Pistol);
    
            // If the player doesn't have any weapon equiped, auto-equip the pistol
            if (DataController.GetEquippedWeapons().Count == 0)
                DataController.SaveEquippedWeapon(WeaponType.Pistol);
        }

        openWeaponTreeButton.onClick.AddListener(OnOpenWeaponTreeClicked);

        UpdateGraphics();
    }

    void OnOpenWeaponTreeClicked()
    {
        // The tree popup receives the two dialog methods as callbacks, so its buttons lead back
        // into this panel.
        Weapon_Tree.GetInstance().ShowWeaponTree(weapon, BuyWeaponYesNoDialog, UpgradeWeaponYesNoDialog);
    }

    public void BuyWeaponYesNoDialog()
    {
        YesNoDialog.OpenDialog(BuyWeapon, "Continue buying weapon?");
    }


    public void UpgradeWeaponYesNoDialog()
    {
        if (DataController.GetUnlockedWeapons().Contains((int)weapon.weaponType))
        {
            YesNoDialog.OpenDialog(UpgradeWeapon, "Continue upgrading weapon?");
        }
        else
            WarningPurchaseError.GetInstance().OpenDialog("You must buy the original weapon first!");
    }

    public void BuyWeapon()
    {
        if (allowedToBuy) StartCoroutine(BuyWeaponCoroutine());

        // The dialog closes whether or not a purchase started.
        YesNoDialog.CloseWindows();
    }

    public void UpgradeWeapon()
    {
        if (allowedToBuy) StartCoroutine(UpgradeWeaponCoroutine());

        YesNoDialog.CloseWindows();
    }

    public IEnumerator BuyWeaponCoroutine()
    {
        allowedToBuy = false;
        // weaponPrices[0] is the price of the base weapon; entry n is the price of upgrade level
        // n.
        if (DataController.GetPlayersCurrency() >= weapon.weaponPrices[0])
        {
            yield return null;
            DataController.RemoveCurrenyFromPlayer(weapon.weaponPrices[0]);
            yield return null;
            DataController.SaveWeapon(weapon.weaponType);
            yield return null;
            UpdateGraphics();
            StoreCurrencyController.UpdateCurrency();
            Weapon_Tree.GetInstance().UpdateGraphics();
            SoundButtonManager.PlayCashSound();
            shopController.PopUpEquipWarning();
        }
        else
            Warning_PopUp.GetInstance().Open();

        allowedToBuy = true;
    }

    public IEnumerator UpgradeWeaponCoroutine()
    {
        allowedToBuy = false;
        if (DataController.GetUnlockedWeapons().Contains((int)weapon.weaponType))
        {
            int upgrade = DataController.GetWeaponUpgrade(weapon.weaponType);
            yield return null;
            // Check if the player has enough money for the price that is charged below
            if (DataController.GetPlayersCurrency() >= weapon.weaponPrices[Mathf.Min(upgrade + 1, weapon.maxWeaponUpgrades)])
            {
                yield return null;
                // Mathf.Min keeps the price check above in range at the top level, and this test
                // then skips the charge. Example with maxWeaponUpgrades 3: at upgrade 1, both the
                // check and the charge use weaponPrices[2]; at upgrade 3, the check reads
                // weaponPrices[3] and nothing is charged.
                if (upgrade < weapon.maxWeaponUpgrades)
                {
                    DataController.RemoveCurrenyFromPlayer(weapon.weaponPrices[upgrade + 1]);
                    SoundButtonManager.PlayCashSound();
                    yield return null;
                    DataController.UpgradeWeapon(upgrade + 1, weapon.weaponType);
                    yield return null;
                    UpdateGraphics();
                    Weapon_Tree.GetInstance().UpdateGraphics();
                    StoreCurrencyController.UpdateCurrency();
                }
            }
            else
                Warning_PopUp.GetInstance().Open();
        }
        allowedToBuy = true;
    }

    public void UpdateGraphics()
    {
        int upgrade = DataController.GetWeaponUpgrade(weapon.weaponType);
        // Saved levels above the maximum are clamped, so the texture and name arrays are indexed
        // at most at maxWeaponUpgrades.
        if (upgrade > weapon.maxWeaponUpgrades)
            upgrade = weapon.maxWeaponUpgrades;
        
        previewImage.sprite = weapon.weaponTexture[upgrade];
        weaponName.text = weapon.weaponNames[upgrade];

        
        string desText = "Tap to view specs";
        descriptionText.color = Color.red;

        // The green "Upgrade available!" shows only for an owned weapon still at upgrade 0; every
        // other case keeps the red default.
        if (DataController.GetUnlockedWeapons().Contains((int)weapon.weaponType) && upgrade == 0)
        {
            desText = "Upgrade available!";
            descriptionText.color = Color.green;
        }
        
        descriptionText.text = desText;
    }
}
