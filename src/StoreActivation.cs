using UnityEngine;

public class StoreActivation : MonoBehaviour {
	public ShopType shopType;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider col) {
		// Only a collider tagged "Player" opens a shop; other objects pass through.
		if (col.transform.tag == "Player") {
			switch (shopType) {
				case ShopType.Ammo:
					IngameShop.instance.OpenShop();
					break;
				case ShopType.Health:
					InGameShopHealth.GetInstance().OpenShop();
					break;
			}

		}
	}
	
	public enum ShopType {
		Ammo = 0,
		Health = 1
	}
}
