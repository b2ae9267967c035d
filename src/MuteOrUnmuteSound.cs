/*
 * Toggles global audio between silent and full volume from a button, swapping the button sprite to
 * match the state.
 */
using UnityEngine;
using UnityEngine.UI;
public class MuteOrUnmuteSound : MonoBehaviour {

	public Sprite muteButton;
	public Sprite soundButton;
	public Button myButton;

	private bool isMuted;

	// Use this for initialization
	void Start () {

		myButton.onClick.AddListener (MuteOrUnMute);

		// Any nonzero starting volume counts as unmuted, so a later toggle restores volume 1, not
		// the earlier level.
		if (AudioListener.volume == 0) {
			isMuted = true;
		} else {
			isMuted = false;
		}

		UpdateGraphics ();
	}

	void MuteOrUnMute(){

		isMuted = !isMuted;

		if (isMuted) {
			AudioListener.volume = 0;
		} else {
			AudioListener.volume = 1;
		}

		UpdateGraphics ();
	}

	void UpdateGraphics(){

		if (isMuted) {
			myButton.image.sprite = muteButton;
		} else {
			myButton.image.sprite = soundButton;
		}
	}
}
