/*
 * Fires a shotgun-style weapon. FireStandard spawns eight pellets in a spread, while FireHP and
 * FireAP each spawn a single bullet. Every shot sets the tracer material on the bullet prefab,
 * triggers the Shoot animation, plays the FMOD fire event, ejects one matching casing and spawns a
 * muzzle flash that is destroyed after 1 second. The spread rotates RaycastOrigin before each
 * pellet and resets it from GITrans afterwards, so RaycastOrigin's rotation is state shared
 * between pellets.
 */
using FMODUnity;
using UnityEngine;

public class FireNEWks : MonoBehaviour
{
    [SerializeField] private EventReference GunFired;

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
        // GetComponentInChildren also checks GunItself's own object, so this returns GunItself's
        // Transform. FireStandard uses it to reset RaycastOrigin.
        GITrans = GunItself.GetComponentInChildren<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    //Fires a spread of pellets, each with a random rotation offset around the barrel direction
    public void FireStandard()
    {
        AudioManager.instance.PlayOneShot(GunFired, this.transform.position);
        TMM.SetStandard();
        animator.SetTrigger("Shoot");
        // Eight pellets, but only one casing and one flash per call.
        for (int i = 0; i < 8; i++)
        {
            // Integer Random.Range leaves out the maximum, so each offset is a whole number of
            // degrees from -10 to 9.
            float randX = Random.Range(-10, 10);
            float randY = Random.Range(-10, 10);
            Quaternion rotationOffset = Quaternion.Euler(randX, randY, 0f);
            Quaternion flip = Quaternion.Euler(0, 180, 0);
            // The offset goes on top of the current rotation, so the reset further down must run
            // before the next pellet, or the offsets would add up.
            RaycastOrigin.rotation *= rotationOffset;
            GameObject bullet = Instantiate(bulletPref, RaycastOrigin.position, RaycastOrigin.rotation);
            BulletScript bulletScript = bullet.GetComponent<BulletScript>();
            if (bulletScript)
            {
                // Initialize is called while RaycastOrigin still carries this pellet's offset.
                bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
            }
            // Sets the barrel rotation to the gun's rotation turned 180 degrees about Y. After the
            // loop, RaycastOrigin is left in this rotation, not in whatever it had before the
            // call.
            RaycastOrigin.rotation = GITrans.rotation * flip;
            Destroy(bullet, bulletLifetime);
        }
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
        EjectionScript.EjectBullet();
        var TempMuzzleFlash = Instantiate(MuzzleFlashPref, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
        TempMuzzleFlash.Emit(100);
        Destroy(TempMuzzleFlash.gameObject, 1f);
    }

    /// <summary>
    /// A single bullet with the HP material and casing, with no spread.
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
        Destroy(TempMuzzleFlash.gameObject, 1f);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);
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
        Destroy(TempMuzzleFlash.gameObject, 1f);

        if (bulletScript)
        {
            bulletScript.Initialize(RaycastOrigin, shootSpeed, gravityForce);
        }
        Destroy(bullet, bulletLifetime);
    }

    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
