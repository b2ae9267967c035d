/*
 * Runs the shop screen's four tabs and its equip warning. Each Activate method shows exactly one
 * tab panel, colours its button as active and the other three as inactive, and sets the header
 * text. It also hands the single shared scrollbar to that tab's ScrollRect and detaches it from
 * the other three. Start opens the weapons tab and waits for the currency display to exist before
 * showing it. The static inputAllowed flag is true once Start runs and false while the equip
 * warning is up.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ShopController : MonoBehaviour
{
    public Image equipWarning;

    /// <summary>
    /// Static and shared by every instance; Start sets it true and the equip warning methods toggle
    /// it.
    /// </summary>
    public static bool inputAllowed = false;

    public Color activeButtonTabColor;
    public Color notActiveButtonTabColor;

    public Button weaponTabButton;
    public Button perkTabButton;
    public Button IAPButton;
    public Button otherWeaponButton;


    public Transform weaponTab;
    public Transform perkTab;
    public Transform IAPTab;
    public Transform otherWeaponTab;

    public Text headerText;

    /// <summary>
    /// Only one of these ScrollRects holds scrollbar at any time, so the handle tracks the content
    /// of the tab on screen.
    /// </summary>
    public ScrollRect weaponScroll, perkScroll, IAPScroll, otherScroll;

    public Scrollbar scrollbar;

    public StoreCurrencyController storeCurrencyController;

    // Use this for initialization
    void Start ()
	{
        inputAllowed = true;
        ActivateWeaponTab();
        StartCoroutine(ShowCurrency());
    }

    private IEnumerator ShowCurrency()
    {
        // Polls once per frame until the StoreCurrencyController singleton has been set, because
        // its own startup may run after this Start.
        while (StoreCurrencyController.instance == null)
        {
            yield return null;
        }

        StoreCurrencyController.ShowCurrency();
        // Waits one more frame between showing the currency and refreshing its value.
        yield return null;
        StoreCurrencyController.UpdateCurrency();
        Debug.Log("currency updated");
    }

    // Update is called once per frame
    void Update ()
	{
		
	}

    public void ActivateOtherWeaponTab()
    {
        perkTab.gameObject.SetActive(false);
        weaponTab.gameObject.SetActive(false);
        IAPTab.gameObject.SetActive(false);
        otherWeaponTab.gameObject.SetActive(true);

        weaponTabButton.image.color = notActiveButtonTabColor;
        perkTabButton.image.color = notActiveButtonTabColor;
        IAPButton.image.color = notActiveButtonTabColor;
        otherWeaponButton.image.color = activeButtonTabColor;

        headerText.text = "Other Weapons";

        // Attaching the shared bar to the shown tab and nulling it on the rest keeps hidden
        // ScrollRects from driving the same bar.
        otherScroll.verticalScrollbar = scrollbar;
        weaponScroll.verticalScrollbar = null;
        IAPScroll.verticalScrollbar = null;
        perkScroll.verticalScrollbar = null;
    }

    public void ActivateIAPTab()
    {
        perkTab.gameObject.SetActive(false);
        weaponTab.gameObject.SetActive(false);
        IAPTab.gameObject.SetActive(true);
        otherWeaponTab.gameObject.SetActive(false);

        weaponTabButton.image.color = notActiveButtonTabColor;
        perkTabButton.image.color = notActiveButtonTabColor;
        IAPButton.image.color = activeButtonTabColor;
        otherWeaponButton.image.color = notActiveButtonTabColor;

        headerText.text = "Get Skulls";

        otherScroll.verticalScrollbar = null;
        weaponScroll.verticalScrollbar = null;
        IAPScroll.verticalScrollbar = scrollbar;
        perkScroll.verticalScrollbar = null;
    }

    public void ActivateWeaponTab()
    {
        perkTab.gameObject.SetActive(false);
        weaponTab.gameObject.SetActive(true);
        IAPTab.gameObject.SetActive(false);
        otherWeaponTab.gameObject.SetActive(false);

        weaponTabButton.image.color = activeButtonTabColor;
        perkTabButton.image.color = notActiveButtonTabColor;
        IAPButton.image.color = notActiveButtonTabColor;
        otherWeaponButton.image.color = notActiveButtonTabColor;

        headerText.text = "Weapons";

        otherScroll.verticalScrollbar = null;
        weaponScroll.verticalScrollbar = scrollbar;
        IAPScroll.verticalScrollbar = null;
        perkScroll.verticalScrollbar = null;
    }

    public void ActivatePerkTab()
    {
        perkTab.gameObject.SetActive(true);
        weaponTab.gameObject.SetActive(false);
        IAPTab.gameObject.SetActive(false);
        otherWeaponTab.gameObject.SetActive(false);

        weaponTabButton.image.color = notActiveButtonTabColor;
        perkTabButton.image.color = activeButtonTabColor;
        IAPButton.image.color = notActiveButtonTabColor;
        otherWeaponButton.image.color = notActiveButtonTabColor;

        headerText.text = "Perks";

        otherScroll.verticalScrollbar = null;
        weaponScroll.verticalScrollbar = null;
        IAPScroll.verticalScrollbar = null;
        perkScroll.verticalScrollbar = scrollbar;
    }

    public void RemoveEquipWarning()
    {
        equipWarning.gameObject.SetActive(false);
        equipWarning.GetComponent<Animator>().SetTrigger("Disable");
        inputAllowed = true;
    }

    public void PopUpEquipWarning()
    {
        equipWarning.gameObject.SetActive(true);
        equipWarning.GetComponent<Animator>().SetTrigger("Enable");
        // Blocks shop input until RemoveEquipWarning sets the flag back.
        inputAllowed = false;
    }

    public void LoadMainMenu()
    {
        // Loads the scene by name, so a scene called MainMenu must be in the build.
        Application.LoadLevel("MainMenu");
    }
}
