/*
 * Popup offering to watch a video or buy skulls. ShowDialog is static and relies on the instance
 * that Start sets. It stores the caller's watch action, replacing any earlier one, and shows the
 * panel. Each button runs its action and then hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class WatchVideoCurrencyPopup : MonoBehaviour {
	private static WatchVideoCurrencyPopup instance;
	
	public GameObject parentPanel;
	public Button watchVideoButton;
	public Button closeDialogButton;
	public Button buySkullsButton;
	private UnityEvent onWatchVideoClicked = new UnityEvent();
	
	// Use this for initialization
	void Start () {
		instance = this;
		closeDialogButton.onClick.AddListener(()=>CloseDialog());
		watchVideoButton.onClick.AddListener(()=>WatchVideo());
		buySkullsButton.onClick.AddListener(()=>BuySkulls());
		// The popup starts hidden until ShowDialog is called.
		CloseDialog();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public static void ShowDialog(UnityAction watchVideoEvent) {
		instance.onWatchVideoClicked.RemoveAllListeners();
		instance.onWatchVideoClicked.AddListener(watchVideoEvent);
		instance.parentPanel.gameObject.SetActive(true);
	}
	
	private void BuySkulls() {
		IAPPOPUp.ShowPopup();
		CloseDialog();
	}
	
	private void WatchVideo() {
		onWatchVideoClicked.Invoke();
		CloseDialog();
	}
	
	private void CloseDialog() {
		parentPanel.gameObject.SetActive(false);
	}
}
