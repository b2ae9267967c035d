/*
 * A timed pickup. Awake spawns a pin prefab, chosen by dropType, 10 units above the pickup and
 * starts a countdown that destroys both the pin and the pickup. When a collider tagged Player
 * enters its trigger, it applies the drop's effect, plays its sound and removes itself. The effect
 * is one currency and one score point for a skull, a temporary instant-kill perk, or an ammo
 * refill.
 */
using UnityEngine;
using System.Collections;

public class SkullController : MonoBehaviour
{
    public DropType dropType;
    public Transform ammoPin, instaPin, skullPin;
    private Transform minimapPin;
    /// <summary>
    /// Lifetime in seconds. The countdown loops while i &lt; dissapearAfter * 2, so 40.25 would
    /// give 81 half-second steps, or 40.5 s.
    /// </summary>
    public float dissapearAfter = 40;

    void Awake()
    {
        switch (dropType)
        {
            case DropType.FullAmmo:
                // The pin is not parented to the pickup, so it is kept in minimapPin and destroyed
                // separately. A dropType outside these three cases leaves minimapPin null.
                minimapPin = Instantiate(ammoPin, transform.position + new Vector3(0, 10, 0), Quaternion.identity) as Transform;
                break;
            case DropType.InstantKill:
                minimapPin = Instantiate(instaPin, transform.position + new Vector3(0, 10, 0), Quaternion.identity) as Transform;
                break;
            case DropType.Skull:
                minimapPin = Instantiate(skullPin, transform.position + new Vector3(0, 10, 0), Quaternion.identity) as Transform;
                break;
        }
        StartCoroutine(CountdownDissapear());
    }


    IEnumerator CountdownDissapear()
    {
        // Counts half-second steps: 40 gives 80 steps, or 40 s. The renderer toggles every step
        // in the last 5 s.
        for (int i = 0; i < dissapearAfter * 2.0f; i++)
        {
            yield return new WaitForSeconds(0.5f);
            if(dissapearAfter - i * 0.5f < 5)
                renderer.enabled = !renderer.enabled;
        }
        Destroy(minimapPin.gameObject);
        Destroy(gameObject);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.transform.tag == "Player")
        {

            switch (dropType)
            {
                case DropType.Skull:
                    // Adds to the saved currency as well as to the run's score.
                    DataController.AddCurrenyToPlayer(1);
                    GameController.AddScore(1);
                    break;
                case DropType.InstantKill:
                    GameController.guiController.guiIngame.ShowTempPerkText("Instant kill!");
                    GameController.gameController.ActivateTempPerk(DropType.InstantKill);
                    break;
                case DropType.FullAmmo:
                    GameController.guiController.guiIngame.ShowTempPerkText("Ammo reloaded!");
                    // Refills only equipped slot 1, filled to its clip size. Slot 0 is
                    // untouched.
                    if (WeaponController.instance.equippedWeapons.Count > 1)
                    {
                        WeaponController.instance.equippedWeapons[1].amountOfBulletsLeft = WeaponController.instance.equippedWeapons[1].amountOfStartBullets;
                        WeaponController.instance.equippedWeapons[1].bulletsInClip = (int)WeaponController.instance.equippedWeapons[1].reloadAfter[DataController.GetWeaponUpgrade(WeaponController.instance.equippedWeapons[1].weaponType)];
                    }
                    WeaponController.instance.UpdateBulletText();


                    //Reload and give max ammo
                    break;
            }
            audio.Play();
            // Hidden and made non-colliding at once so it cannot trigger twice. The countdown
            // stops, and it lives 2 s more so the sound can play.
            StopAllCoroutines();
            renderer.enabled = false;
            collider.enabled = false;
            // Unity's null check guards the pin, which is absent if no case in Awake created it.
            if (minimapPin)
            {
                Destroy(minimapPin.gameObject);
            }
            Destroy(gameObject, 2);
        }
    }
}
