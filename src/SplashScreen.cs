/*
 * Shows a splash scene, then loads the MainMenu scene after secondsToWait seconds.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour {
	public float secondsToWait = 2.5f;
	
	void Start () {
		Invoke("LoadMainMenu",secondsToWait);
	}

	void Update () {
	
	}
	
	public void LoadMainMenu() {
		Application.LoadLevel("MainMenu");
	}
}
