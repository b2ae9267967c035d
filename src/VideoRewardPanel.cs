/*
 * Dialog that fetches and plays a Chartboost rewarded video for the health or ammo shop.
 * ShowDialog subscribes to Chartboost callbacks, then either requests caching or, if a video is
 * already cached, goes straight to the ready state. A cache shows the watch button and a load
 * failure shows the error. Completion fires the static event for that location, then CloseDialog
 * unsubscribes and hides the panel.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using ChartboostSDK;

public class VideoRewardPanel : MonoBehaviour {
	private static VideoRewardPanel instance;
	private CBLocation myCBLocation;
	/// <summary>
	/// The completion callback's location is compared with these to choose which reward event
	/// fires.
	/// </summary>
	public static CBLocation shopHealthLocation = CBLocation.locationFromName("HealthShop");
	public static CBLocation shopAmmoLocation = CBLocation.locationFromName("AmmoShop");
	public static UnityEvent onVideoCompleteEventHealth = new UnityEvent();
	public static UnityEvent onVideoCompleteEventAmmo = new UnityEvent();
	
	public GameObject parentPanel;
	public Button cancelButton;
	public Button watchVideoButton;
	public Text infoText;
	public Image loadingImage;
	
	void Start () {
		instance = this;
		cancelButton.onClick.AddListener(()=>CloseDialog());
		watchVideoButton.onClick.AddListener(()=>PlayVideo());
		
		CloseDialog();
	}
	
	public static VideoRewardPanel GetInstance() {
		if (instance) {
			return instance;
		} else {
			Debug.LogError("Video reward panel not instantiated in scene");
			return null;
		}
	}
	
	/// <summary>
	/// Each open adds handlers and each close removes them, so opening twice without closing would
	/// add the handlers twice.
	/// </summary>
	public void ShowDialog(ChartboostSDK.CBLocation location) {
		//Subscribe to callbacks
		Chartboost.didCacheRewardedVideo += OnVideoCached;
		Chartboost.didCompleteRewardedVideo += OnVideoCompleted;
		Chartboost.didFailToLoadRewardedVideo += OnVideoError;
		
		myCBLocation = location;
		// Open up the dialog
		parentPanel.gameObject.SetActive(true);
		cancelButton.gameObject.SetActive(true);
		watchVideoButton.gameObject.SetActive(false);
		loadingImage.gameObject.SetActive(true);
		infoText.gameObject.SetActive(true);
		
		infoText.text = "Fetching video from server, please wait...";
		
		// When nothing is cached, caching is requested, and OnVideoCached or OnVideoError answers
		// later through the subscribed callbacks.
		if(!Chartboost.hasRewardedVideo(myCBLocation)) {
			Chartboost.cacheRewardedVideo(myCBLocation);
		} else {
			OnVideoCached(myCBLocation);
		}
	}
	
	public void CloseDialog() {
		//Unsubscribe to callbacks
		Chartboost.didCacheRewardedVideo -= OnVideoCached;
		Chartboost.didCompleteRewardedVideo -= OnVideoCompleted;
		Chartboost.didFailToLoadRewardedVideo -= OnVideoError;
		
		parentPanel.gameObject.SetActive(false);
	}
	
	private void OnVideoCached (CBLocation location) {
		cancelButton.gameObject.SetActive(true);
		watchVideoButton.gameObject.SetActive(true);
		loadingImage.gameObject.SetActive(false);
		infoText.gameObject.SetActive(true);
		
		infoText.text = "Video is now ready to be watched";
	}
	
	private void OnVideoError(CBLocation location, CBImpressionError error) {
		watchVideoButton.gameObject.SetActive(false);
		cancelButton.gameObject.SetActive(true);
		loadingImage.gameObject.SetActive(false);
		infoText.gameObject.SetActive(true);
		
		infoText.text = "Error loading video: \n"+error.ToString();
	}
	
	private void PlayVideo() {
		Chartboost.showRewardedVideo(myCBLocation);
	}
	
	private void OnVideoCompleted(CBLocation location, int currencyAmount) {
		// A location matching neither shop fires no event, yet the dialog still closes.
		if (location == shopHealthLocation) {
			onVideoCompleteEventHealth.Invoke();
		} else if (location == shopAmmoLocation) {
			onVideoCompleteEventAmmo.Invoke();
		}
		
		infoText.text = "Video completed!";
		CloseDialog();
	}
}
