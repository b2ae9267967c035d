/*
 * Holds a zombie's health, attack and death. Update deals timed damage when the movement target is
 * the player within 2 units, while TakeDamage and particle hits lower health and scale the HP bar.
 * KillZombie runs once: it unregisters the zombie with GameController, swaps to the exploding
 * body, plays effects and sound, spawns a drop and destroys the object after 3 seconds.
 */
using UnityEngine;

public class ZombieStats : MonoBehaviour {

	public float health = 100f;						// Current health of the NPC
	public float timeBetweenAttack = 1f;			// Time between damage inflicted
	public int attackDamage = 10;					// Damage taken from attack 
	public int onExplosionDamage = 30; 				// Damage from exploding NPC to player character
	public ParticleSystem explodePS;				// Particle effect on Explosion
	public ParticleSystem bloodPS;					// Particle effect on getting hit by a bullet
	public GameObject zombieExplode;				// Main body of the NPC zombie
	public GameObject normalZombie;					// Body of the Npc
	public ZombieMovement zm;
	public enum ZombieType {
		Normal,
		Fat
	}
	public ZombieType zombieType;
    public Transform hpBar;
    public Renderer miniMapPin;
    private float nextAttackTime;
    private float intervalHP;

    private bool isDead;
	public Transform skullPrefab;
	public AudioClip explodeAudio;
	public ParticleSystem firePS;
	public ParticleSystem gutPS;
    
    void Awake() {
		zm = GetComponent<ZombieMovement> ();
        if (zombieExplode != null) {
            zombieExplode.SetActive(false);
        }
        if (normalZombie.GetComponent<Animation>()) {
            normalZombie.GetComponent<Animation>()["Zombie walk 2"].speed = 3;
        }
		explodePS.gameObject.SetActive (false);
	}
	
	public void InitHealth(int maxHealth) {
        health = maxHealth;
        // intervalHP is the bar width per health point; with a scale of 1 and 100 health it is
        // 0.01, so after 30 damage the bar's x scale becomes 0.7.
        intervalHP = hpBar.localScale.x / health;
	}
	
	void Update () {
		// nextAttackTime is shared with Attack, so both attack paths obey one cooldown of
		// timeBetweenAttack seconds.
		if (nextAttackTime < Time.fixedTime && !isDead) {
			nextAttackTime = Time.fixedTime + timeBetweenAttack;
			
			if (zm.TargetTran.tag == "Player" && health > 0 && PlayerController.isAlive && GameController.gameState == GameController.GameState.InGame && Vector3.Distance(GameController.player.position, transform.position) < 2) {
                audio.Play();

				GameController.guiController.TriggerHurt();
				
				GameController.DamagePlayer(attackDamage);
				
			}
		}
	}
	


    public void TakeDamage(float amount) {

		// An active InstantKill drop kills on any hit, whatever the amount or remaining health.
		if (GameController.gameController.tempDropActivated == DropType.InstantKill) {
			KillZombie ();
			return;
		}

        // Damage after health reaches zero is ignored, so only the hit that crosses zero reaches
        // KillZombie from here.
        if (health > 0) {
            if (bloodPS) {
                bloodPS.Play();
            }
            health -= amount;

            hpBar.localScale =
                new Vector3(intervalHP * health, hpBar.localScale.y, hpBar.localScale.z);
            if (health <= 0) {
				KillZombie();
			}
        }
    }

    public void KillZombie() {
        // isDead makes repeated kills, such as several particle hits in a row, do nothing after
        // the first.
        if(!isDead) {
            isDead = true;
            GameController.zombies.Remove(transform);
            GameController.AddDeadZombie();

            zm.enabled = false;
            collider.enabled = false;
            hpBar.gameObject.SetActive(false);
            miniMapPin.enabled = false;

            if(normalZombie) {
                normalZombie.SetActive(false);
            }
            if(zombieExplode) {
                zombieExplode.SetActive(true);
                if(zombieExplode.GetComponent<Zombie_Explode>()) {
                    zombieExplode.GetComponent<Zombie_Explode>().Explode();
                }
            }
            explodePS.gameObject.SetActive(true);
            explodePS.Play();
            // The 3-second delay lets the explosion effect and sound play before the object is
            // removed.
            Destroy(this.gameObject, 3f);
			audio.clip = explodeAudio;
			audio.Play();

            GetComponent<NavMeshAgent>().enabled = false;

            GameController.RemoveZombie();
            hpBar.gameObject.SetActive(false);

			Droptable.instance.SpawnDrop(transform.position);
        }
    }

	void OnParticleCollision(GameObject go) {
		// At weapon upgrade level 1 each particle hit kills outright; otherwise it does 3 damage.
		if (WeaponController.currentWeaponUpgrade == 1) {
			firePS.Play();
			KillZombie();
		} else {
			firePS.Play();
			TakeDamage(3f);
		}
	}

    void Attack(Collision col) {
        if (PlayerController.isAlive && col.transform.tag == "Player" && GameController.gameState == GameController.GameState.InGame && !isDead) {
            if (nextAttackTime < Time.fixedTime) {
                audio.Play();

                GameController.guiController.TriggerHurt();

                nextAttackTime = Time.fixedTime + timeBetweenAttack;
                GameController.DamagePlayer(attackDamage);
			}
		}
	}
}
