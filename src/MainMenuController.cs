using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Scenes are loaded by name, so each name must match a scene in the build.
	/// </summary>
	public void LoadGame(){
		Application.LoadLevel("Game");
	}

	public void LoadStore(){
		Application.LoadLevel("Store");
	}

	public void LoadInventory(){
		Application.LoadLevel("Inventory");
	}

	IEnumerator WaitForGame () {
		yield return new WaitForSeconds(2f);
		Application.LoadLevel("Game");
	}
}
