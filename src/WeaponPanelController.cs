/*
 * Exposes an inspector-set weapons array; its Start and Update are empty.
 */
using UnityEngine;

public class WeaponPanelController : MonoBehaviour {
	public Weapon[] weapons;
	
	void Start () {
	}
	
	void Update () {
	}
}
