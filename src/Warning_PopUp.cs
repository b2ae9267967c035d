/*
 * Animated warning panel, reached through GetInstance after Start, which hides it. Open shows the
 * panel and image and fires the Animator's Enable trigger. OpenIAP closes this panel and the
 * weapon tree and switches the shop to its IAP tab.
 */
using UnityEngine;
using UnityEngine.UI;

public class Warning_PopUp : MonoBehaviour {
	private static Warning_PopUp instance;

	public ShopController shopController;
	public GameObject panelObject;
	public Image image;
	
	// Use this for initialization
	void Start () {
		instance = this;
		Close();
	}
	
	public static Warning_PopUp GetInstance () {
		if (instance) {
			return instance;
		}
		Debug.LogError("warning popup not isntanciated in scene!!");
		return null;
	}
	
	public void OpenIAP () {
		Close();
		Weapon_Tree.GetInstance().Close();
		shopController.ActivateIAPTab();
	}

	public void Open() {
		image.enabled = true;
		panelObject.SetActive(true);
		panelObject.GetComponent<Animator>().SetTrigger("Enable");
	}
	
	public void Close () {
		panelObject.SetActive(false);
		image.enabled = false;
	}
}
