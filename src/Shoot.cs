/*
 * Fires the weapon held in weapon by reusing a pool of 50 bullet instances built in Start, and
 * handles reload timing, shot sounds, the flamethrower particles and the ammo text. Fire handles
 * each trigger pull: it checks a cooldown time and the allowedToShoot flag, spends one round, then
 * launches one, two or six pooled bullets, or plays a particle system, depending on weapon type.
 * An empty clip leads to OnFireRelease and ReloadWeapon, whose coroutine blocks firing until the
 * reload time has passed. _onBulletsPooled must be assigned before Start, which invokes it without
 * a null check.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Shoot : MonoBehaviour
{
    public Transform bulletPrefabs;
    public Transform bulletSpawnPos;
    public Transform subSpawnpos1;
    public Transform subSpawnpos2;

    public ParticleSystem flameTrowerPS;
    public ParticleSystem flameTrowerPS2;
	
	public WeaponController weaponController;
    public float shootSpeed;
	
    public Weapon weapon;

    /// <summary>
    /// Time.fixedTime before which Fire will not shoot again; the initial 0 lets the first call
    /// through.
    /// </summary>
    private float lastTimeShot = 0;

    /// <summary>
    /// Next pool slot to reuse. Each spawn checks it against bullets.Count first, so it wraps: the
    /// 51st bullet reuses slot 0 even if that bullet is still flying.
    /// </summary>
    private int bulletIndex;
    private float flameTrowerTime;

    /// <summary>
    /// Cleared for the length of a reload, so Fire does nothing until ReloadWeaponCoroutine ends.
    /// </summary>
    private bool allowedToShoot = true;

    /// <summary>
    /// Filled once in Start; bulletScripts holds the Bullet component of each entry at the same
    /// index.
    /// </summary>
    public List<Transform> bullets = new List<Transform>();
    public List<Bullet> bulletScripts = new List<Bullet>();

    public Joystick joystick;

    public delegate void OnBulletsPooled();
    public OnBulletsPooled _onBulletsPooled;

    void Start()
    {
        joystick._OnShootExit = OnFireRelease;
        for (int i = 0; i < 50; i++)
        {
            bullets.Add(Instantiate(bulletPrefabs) as Transform);
            bulletScripts.Add(bullets[bullets.Count - 1].GetComponent<Bullet>());
        }
        _onBulletsPooled();

        List<Weapon> weapons = weaponController.equippedWeapons;

        for (int i = 0; i < weapons.Count; i++)
        {
            // Each equipped weapon starts with its full reserve; clip contents are left as they
            // are.
            weapons[i].amountOfBulletsLeft = weapons[i].amountOfStartBullets;
        }
        UpdateBulletText();

    }

    void Update()
    {
        
    }
    IEnumerator ReloadWeaponCoroutine()
    {
        // The base reload time for the current upgrade is cut by 15% per Reload perk rank.
        // Example: 2 s at rank 2 gives 2 * (1 - 0.3) = 1.4 s.
        float reloadTime = weapon.reloadTime[WeaponController.currentWeaponUpgrade] * (1 - DataController.GetPerkRank(PerkType.Reload) * 0.15f);
        
        GameController.guiController.guiIngame.ShowReloadingText(reloadTime);
        weapon.ReloadWeapon();
        // Firing is blocked from here until the wait ends, and the reload sound loops for the same
        // span.
        allowedToShoot = false;
        audio.clip = weapon.reloadClip[WeaponController.currentWeaponUpgrade];
        audio.loop = true;
        audio.Play();

        yield return new WaitForSeconds(reloadTime);

        audio.Stop();
        allowedToShoot = true;
        UpdateBulletText();
    }
    public void ReloadWeapon()
    {
        // Reloads only when reserve ammo remains and the clip is not already at its reload size
        // for the current upgrade.
        if(weapon.amountOfBulletsLeft > 0 && weapon.bulletsInClip != weapon.reloadAfter[WeaponController.currentWeaponUpgrade])
            StartCoroutine(ReloadWeaponCoroutine());
    }

    public void OnFireRelease()
    {
        if (weapon.weaponType == WeaponType.FlameTrower)
        {
            audio.Stop();
            // Picks the same particle system Fire started: upgrade 0 uses the first, any higher
            // upgrade the second.
            if (DataController.GetWeaponUpgrade(weapon.weaponType) == 0)
            {
                flameTrowerPS.Stop();
            }else
                flameTrowerPS2.Stop();
        }
    }
    private void UpdateBulletText()
    {
        GameController.guiController.guiIngame.UpdateBulletText(weapon.bulletsInClip, weapon.amountOfBulletsLeft, weapon.weaponType);
    }
    public void Fire()
    {
        // The comparison is strict, so after a shot at fixedTime 10 with shootTime 0.25, the next
        // shot goes through only once fixedTime passes 10.25.
        if (lastTimeShot < Time.fixedTime && allowedToShoot == true)
        {
            // If there're enough bullets in total or the weapon is the pistol
            if (weapon.amountOfBulletsLeft + weapon.bulletsInClip > 0 || weapon.weaponType == WeaponType.Pistol)
            {
                if (weapon.bulletsInClip <= 0)
                {
                    // An empty clip stops any running flame effect before the reload starts.
                    OnFireRelease();
                    ReloadWeapon(); // Start reloading
                }
                else
                {
                    // One round is spent per trigger pull whatever the weapon type, so a shotgun
                    // blast of six bullets costs one.
                    weapon.bulletsInClip--;
                    audio.clip = weapon.audioClip[WeaponController.currentWeaponUpgrade];
                    audio.loop = false;
                    audio.Play();

                    StartCoroutine(ShowLight());

                    // Shoot delay
                    lastTimeShot = Time.fixedTime + weapon.shootTime[WeaponController.currentWeaponUpgrade];

                    // The actual shooting
                    switch (weapon.weaponType)
                    {
                        case WeaponType.SubMachine:
                            if (WeaponController.currentWeaponUpgrade == 0)
                            {
                                // Spawn a regular bullet
                                if (bulletIndex >= bullets.Count)
                                    bulletIndex = 0;

                                Transform subMachine1 = bullets[bulletIndex].transform;
                                subMachine1.transform.position = bulletSpawnPos.position;
                                subMachine1.gameObject.SetActive(true);
                                // Damage is set on every shot because the pool is shared by all
                                // weapon types.
                                subMachine1.GetComponent<Bullet>().damage = weapon.damage[WeaponController.currentWeaponUpgrade];
                                // Velocity is zeroed so momentum from the bullet's last flight
                                // does not add to the new force. The force uses transform.forward
                                // with its height dropped, turned 180 degrees about the vertical
                                // axis and scaled by shootSpeed, so bullets travel level.
                                subMachine1.rigidbody.velocity = Vector3.zero;
                                // Create a force in the direction of the players forward vector
                                subMachine1.rigidbody.AddForce(Quaternion.Euler(0, 180, 0) * new Vector3(transform.forward.x, 0, transform.forward.z) * shootSpeed);
                                bulletIndex++;
                            }
                            else
                            {
                                // Spawn two bullets from the side spawn points
                                if (bulletIndex >= bullets.Count)
                                    bulletIndex = 0;

                                Transform subMachine2 = bullets[bulletIndex].transform;
                                subMachine2.transform.position = subSpawnpos1.position;
                                subMachine2.gameObject.SetActive(true);
                                subMachine2.GetComponent<Bullet>().damage = weapon.damage[WeaponController.currentWeaponUpgrade];
                                subMachine2.rigidbody.velocity = Vector3.zero;
                                // Create a force in the direction of the players forward vector
                                subMachine2.rigidbody.AddForce(Quaternion.Euler(0, 180, 0) * new Vector3(transform.forward.x, 0, transform.forward.z) * shootSpeed);
                                bulletIndex++;

                                // The wrap check is repeated because the first bullet may have
                                // pushed bulletIndex to the end of the pool.
                                if (bulletIndex >= bullets.Count)
                                    bulletIndex = 0;

                                Transform subMachine3 = bullets[bulletIndex].transform;
                                subMachine3.transform.position = subSpawnpos2.position;
                                subMachine3.gameObject.SetActive(true);
                                subMachine3.GetComponent<Bullet>().damage = weapon.damage[WeaponController.currentWeaponUpgrade];
                                subMachine3.rigidbody.velocity = Vector3.zero;
                                // Create a force in the direction of the players forward vector
                                subMachine3.rigidbody.AddForce(Quaternion.Euler(0, 180, 0) * new Vector3(transform.forward.x, 0, transform.forward.z) * shootSpeed);
                                bulletIndex++;
                            }
                            break;
                        case WeaponType.FlameTrower:
                            // Reads the saved upgrade level rather than currentWeaponUpgrade, the
                            // same check OnFireRelease uses to stop it.
                            if (DataController.GetWeaponUpgrade(weapon.weaponType) == 0)
                                flameTrowerPS.Play();
                            else
                                flameTrowerPS2.Play();
                            break;

                        case WeaponType.ShotGun:
                            // Spread six bullets in a fan
                            for (int i = 0; i < 6; i++)
                            {
                                if (bulletIndex >= bullets.Count)
                                    bulletIndex = 0;

                                Transform shotgun = bullets[bulletIndex].transform;
                                shotgun.transform.position = bulletSpawnPos.position;
                                shotgun.gameObject.SetActive(true);
                                shotgun.GetComponent<Bullet>().damage = weapon.damage[WeaponController.currentWeaponUpgrade];
                                shotgun.rigidbody.velocity = Vector3.zero;
                                // Yaw runs from 160 to 197.5 degrees in 7.5 degree steps (160,
                                // 167.5, 175, 182.5, 190, 197.5), a 37.5 degree fan around the
                                // straight 180 degree shot.
                                shotgun.rigidbody.AddForce(Quaternion.Euler(0, 160 + i * 7.5f, 0) * new Vector3(transform.forward.x, 0, transform.forward.z) * shootSpeed);
                                bulletIndex++;
                            }
                            break;

                        default:
                            if (bulletIndex >= bullets.Count)
                                bulletIndex = 0;

                            Transform bullet = bullets[bulletIndex].transform;
                            bullet.transform.position = bulletSpawnPos.position;
                            bullet.gameObject.SetActive(true);
                            bullet.GetComponent<Bullet>().damage = weapon.damage[WeaponController.currentWeaponUpgrade];
                            bullet.rigidbody.velocity = Vector3.zero;
                            bullet.rigidbody.AddForce(Quaternion.Euler(0, 180, 0) * new Vector3(transform.forward.x, 0, transform.forward.z) * shootSpeed);
                            bulletIndex++;
                            break;
                    }
                }
            }
        }
        // The ammo text is refreshed on every call, including calls blocked by the cooldown or a
        // reload.
        UpdateBulletText();
    }

    IEnumerator ActivateFlametrower()
    {
        flameTrowerPS.Play();
        audio.Play();
        yield return new WaitForSeconds(flameTrowerTime);
        flameTrowerPS.Stop();
        audio.Stop();
    }

    // Change the color of the bullets from the weaponupgrades
    public void ChangeBulletColor()
    {
        // The colour index is the saved upgrade level of the current weapon type.
        Color currentColor = weapon.bulletColor[DataController.GetWeaponUpgrade(weapon.weaponType)];
        foreach (Transform b in bullets)
        {
            // Reading material gives each trail its own material instance, so every pooled bullet
            // is tinted separately.
            Material mat = b.GetComponent<TrailRenderer>().material;
            mat.SetColor("_TintColor", currentColor);
        }
    }

    IEnumerator ShowLight()
    {
        yield return new WaitForSeconds(weapon.shootTime[WeaponController.currentWeaponUpgrade] / 2.0f);
    }
}
