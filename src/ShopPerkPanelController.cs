/*
 * Shows one perk's name, price and rank bars in the shop, and sells the next rank after a yes/no
 * confirmation. UpgradePerk, the confirmation callback, checks the rank against maxPerkValue and
 * the player's currency against the price for the current rank. It then charges, saves rank + 1
 * and refreshes this panel and the currency display. With too little currency it opens a warning
 * instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPerkPanelController : MonoBehaviour
{
    public Perk perk;

    public Button upgradeButton;
    public Text nameText, priceText;
    public Image skullImage;
    public Image[] barImages;
    // Use this for initialization
    void Start()
    {
        upgradeButton.onClick.AddListener(UpgradePerkWithYesNo);

        // Check if there's a perk prefab provided
        if (perk)
        {
            UpdateGraphics();
        }
        else
            Debug.LogError("There's no perk prefab found in this panel, please provide one");
    }

    private void UpgradePerkWithYesNo()
    {
        YesNoDialog.OpenDialog(UpgradePerk, "Continue buying perk?");
    }

    void UpgradePerk()
    {
        YesNoDialog.CloseWindows();
        int rank = DataController.GetPerkRank(perk.perkType);
        // At max rank the confirmation does nothing beyond closing the dialog.
        if (rank < perk.maxPerkValue)
        {
            // Check if the player has enough money
            if (DataController.GetPlayersCurrency() >= perk.pricePerk[DataController.GetPerkRank(perk.perkType)])
            {
                DataController.RemoveCurrenyFromPlayer(perk.pricePerk[DataController.GetPerkRank(perk.perkType)]);
                DataController.UpgradePerk(rank + 1, perk.perkType);
                UpdateGraphics();
                StoreCurrencyController.UpdateCurrency();

                SoundButtonManager.PlayCashSound();
            }
            else
                Warning_PopUp.GetInstance().Open();
        }
    }

    public void UpdateGraphics()
    {
        nameText.text = perk.perkName;
        // pricePerk is indexed by the current rank, so pricePerk[0] buys rank 1. It is read even
        // at max rank, so an entry at that index must exist too.
        priceText.text = perk.pricePerk[DataController.GetPerkRank(perk.perkType)].ToString();

        // Show one bar per perk rank
        int perkRank = DataController.GetPerkRank(perk.perkType);
        // There are always four bars: barImages[i-1] is lit when i <= rank, so rank 2 lights bars
        // 0 and 1 and hides bars 2 and 3.
        for (int i = 1; i < 5; i++)
        {
            if (i <= perkRank)
            {
                barImages[i - 1].enabled = true;
            }
            else
            {
                barImages[i - 1].enabled = false;
            }
        }

        if (perkRank >= perk.maxPerkValue)
        {
            upgradeButton.gameObject.SetActive(false);
            priceText.gameObject.SetActive(false);
            skullImage.gameObject.SetActive(false);
        }
        else
        {
            upgradeButton.gameObject.SetActive(true);
            priceText.gameObject.SetActive(true);
            skullImage.gameObject.SetActive(true);
        }
        
    }
}
