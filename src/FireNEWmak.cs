/*
 * Fires one projectile of a chosen ammo type. Each Fire method plays the shot sound through
 * AudioManager, sets the trail type, triggers the shoot animation, spawns and launches a bullet,
 * ejects a matching casing and spawns a muzzle flash. The three Fire methods differ only in the
 * trail call and the casing chosen. Spawned bullets and flashes are destroyed on timers, so
 * nothing here keeps track of them afterwards.
 */
using UnityEngine;
using FMODUnity;

public class FireNEWmak : MonoBehaviour
{
    [SerializeField]
    private EventReference GunFired;
    //Gun firing Point
    public Transform RaycastOrigin;
    public float shootSpeed;
    public float gravityForce;
    public float bulletLifetime;
    public GameObject bulletPref;
    public TrailMaterialManager TMM;
    public Animator animator;
    public GameObject EjectionGO;
    public EjectionManager EjectionScript;
    public ParticleSystem MuzzleFlashPref;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;

    void Start()
    {
        // TMM comes from bulletPref itself rather than from a spawned copy. As a result, trail
        // calls made before Instantiate are carried into every new bullet.
        TMM = bulletPref.GetComponentInChildren<TrailMaterialManager>();
        animator = GetComponent<Animator>();
    }

    void Update()
    {

    }

    public void FireStandard()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        // This has to come before Instantiate below so that the new bullet copies this trail
        // setting.
        TMM.SetStandard();
        animator.SetTrigger("Shoot");
        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();
        // The lookup runs on every shot. CasingToEject must be set before EjectBullet so the
        // ejected casing matches the round.
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
        EjectionScript.EjectBullet();
        ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        // Emits a burst of 100 particles at once from the newly spawned system.
        MuzzleFlash.Emit(100);
        // If the bullet has no BulletScript, Initialize is skipped, but the bullet still gets its
        // lifetime timer below.
        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }

        // bulletLifetime is in seconds. The flash object is removed after a fixed one second.
        Destroy(bullet, bulletLifetime);
        Destroy(MuzzleFlash.gameObject, 1);
    }

    public void FireHP()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetHP();
        animator.SetTrigger("Shoot");
        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.HPShellGo;
        EjectionScript.EjectBullet();
        ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        MuzzleFlash.Emit(100);
        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }

        Destroy(bullet, bulletLifetime);
        Destroy(MuzzleFlash.gameObject, 1);
    }

    public void FireAP()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetAP();
        animator.SetTrigger("Shoot");
        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.APShellGo;
        EjectionScript.EjectBullet();
        ParticleSystem MuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        MuzzleFlash.Emit(100);
        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }

        Destroy(bullet, bulletLifetime);
        Destroy(MuzzleFlash.gameObject, 1);
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }

}
