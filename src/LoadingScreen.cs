using UnityEngine;
using UnityEngine.UI;

public class LoadingScreen : MonoBehaviour {
	
	public Text loadingText;
	public Camera camera;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void SetLoadingText(string text){
		loadingText.text = text;
	}
	
	/// <summary>
	/// The camera is switched together with the object, so a hidden screen stops rendering.
	/// </summary>
	public void Enable(bool enable){
		camera.enabled = enable;
        gameObject.SetActive(enable);
	}
}
