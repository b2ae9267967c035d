/*
 * Sets health and speed from perk ranks at start, and applies damage until death.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour {

	public int maxHealth;
	public int health = 100;

    public static bool isAlive = true;

	// Use this for initialization
	void Start () {
        isAlive = true;
        
        // Armor rank 2 gives health and maxHealth of 5.
        health = 3 + DataController.GetPerkRank(PerkType.Armor);
        maxHealth = health;

        gameObject.GetComponent<Movement>().speed = 4.0f + DataController.GetPerkRank(PerkType.Speed) * 0.5f;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void DealDamage(int amount){
        if (isAlive) {
            // A hit reaching zero or below clamps health to 0 and fires Dead once; later hits are
            // ignored.
            if (health - amount > 0) {
                health -= amount;
            } else {
                health = 0;
                isAlive = false;
                gameObject.GetComponent<Animator>().SetTrigger("Dead");
            }
        }
	}
	
}
