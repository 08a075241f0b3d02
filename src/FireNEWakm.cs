/*
 * Fires one projectile per call for a rifle. Each Fire method sets the tracer material, triggers
 * the Shoot animation, plays the FMOD fire event at the gun's position and spawns a bullet at
 * RaycastOrigin, handing it speed and gravity through BulletScript. It then has the
 * EjectionManager throw the matching casing and spawns a short-lived muzzle flash. The three
 * methods differ only in the material call and the casing prefab. Start must run first, since it
 * fills TMM and animator.
 */
using FMODUnity;
using UnityEngine;

public class FireNEWakm : MonoBehaviour
{
    [SerializeField]private EventReference GunFired;

    public Transform RaycastOrigin;
    public float shootSpeed;
    public float gravityForce;
    public float bulletLifetime;
    public GameObject bulletPref;
    public GameObject GunItself;
    public Transform GITrans;
    public TrailMaterialManager TMM;
    public Animator animator;
    public GameObject EjectionGO;
    public EjectionManager EjectionScript;
    public ParticleSystem MuzzleFlashPref;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;

    // Start is called before the first frame update
    void Start()
    {
        //Since The prefab is instantiated in the game, we want to have it start the Trail Material Manager at the start
        //As we will need to reference this script to change the prefab mid-flight
        TMM = bulletPref.GetComponentInChildren<TrailMaterialManager>();
        animator = GetComponent<Animator>();
        GITrans = GunItself.GetComponentInChildren<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void FireStandard()
    {
        // TMM is found on bulletPref, not on a spawned bullet, so the material is set before
        // Instantiate copies the prefab.
        TMM.SetStandard();
        animator.SetTrigger("Shoot");
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        // The bullet starts at RaycastOrigin's position and rotation, and Initialize gets that
        // same transform along with shootSpeed and gravityForce.
        GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
        BulletScript bulletScript = bullet.GetComponent<BulletScript>();
        // A prefab without BulletScript is still spawned and destroyed, but it is never
        // initialized.
        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        
        // Each bullet is removed bulletLifetime seconds after it spawns.
        Destroy(bullet, bulletLifetime);
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        // EjectBullet reads CasingToEject, so it has to be set first.
        EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
        EjectionScript.EjectBullet();
        var TempMuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        TempMuzzleFlash.Emit(100);
        // Each shot gets its own flash instance, which is removed after 1 second.
        Destroy(TempMuzzleFlash.gameObject, 1f);
    }

    /// <summary>
    /// Same steps as FireStandard with the HP material and HP casing, in a different order.
    /// </summary>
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
        var TempMuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        TempMuzzleFlash.Emit(100);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);
        Destroy(TempMuzzleFlash.gameObject, 1f);
    }

    /// <summary>
    /// Same as FireHP with the AP material and AP casing.
    /// </summary>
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
        var TempMuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        TempMuzzleFlash.Emit(100);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);
        Destroy(TempMuzzleFlash.gameObject, 1f);
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
