using UnityEngine;

/// <summary>
/// Raycast firing. Each ammo type casts its own ray from RaycastOrigin. Only on a hit does it spawn
/// a tracer, set the trail material and eject a casing.
/// </summary>
public class Fire : MonoBehaviour
{
    public Transform RaycastOrigin;

    //Define Ray and RayHit, the Ray defines the medium through which the information bounces. The Rayhit calculates the pathway and endpoint of that ray
    //Needs to be defined for every type of ammo
    public Ray SRay;
    public RaycastHit SHitInfo;
    public Ray APRay;
    public RaycastHit APHitInfo;
    public Ray HPRay;
    public RaycastHit HPHitInfo;
    //The ray and hit of the shot fired last, which the tracer follows
    private Ray LastRay;
    private RaycastHit LastHitInfo;

    //To define the Trail Renderer, its created and exists above the Gun Model
    public TrailRenderer tracerEffect;

    //These track the tracer's progress along the shot
    public float elapsed;
    public float percentComplete;
    public Vector3 tracerPosVect;

    public bool FireOn = false;


    public float duration = 6.0f; // in seconds
    public TrailRenderer tracer;
    public TrailMovement TrailScript;
    public TrailMaterialManager TrailMaterialScript;
    public int BulletSpeed;
    public ParticleSystem MuzzleFlash;
    public GameObject MuzzleSpawn;
    public Transform MuzzleSpawnTrans;
    public GameObject EjectionGO;
    public EjectionManager EjectionScript;

    // Start is called before the first frame update
    void Start()
    {
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
    }

    // Update is called once per frame
    void Update()
    {
        elapsed += Time.deltaTime;
        percentComplete = elapsed / duration;
        // The tracer position always follows the standard ray. With duration 6, three seconds
        // after a shot percentComplete is 0.5, halfway from SRay.origin to SHitInfo.point.
        tracerPosVect = Vector3.Lerp(SRay.origin, SHitInfo.point, percentComplete);
        // FireOn clears itself once duration seconds have passed, so BulletTravel stops being
        // called after that.
        if (FireOn && percentComplete < 1)
        {
            BulletTravel();
        }
        else
        {
            FireOn = false;
        }

    }

    public void FireStandard()
    {
        Debug.Log("FIRED STANDARD");
        //The spawn point is defined by the child transform, which allows motion without moving the part
        SRay.origin = RaycastOrigin.position;
        // The shot travels opposite RaycastOrigin's forward axis.
        SRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        // A miss spawns nothing and ejects no casing.
        if (Physics.Raycast(SRay, out SHitInfo))
        {
            Debug.DrawLine(SRay.origin, SHitInfo.point, Color.red, 5);

            // Resetting elapsed restarts the tracer timing in Update for this shot.
            elapsed = 0.0f;

            //Spawn the tracer at the ray origin, and keep the fire on so it travels along the ray
            tracer = Instantiate(tracerEffect, SRay.origin, Quaternion.identity);
            // The clone replaces MuzzleFlash, so the next shot is instantiated from this clone
            // rather than from the originally assigned system.
            MuzzleFlash = Instantiate(MuzzleFlash, MuzzleSpawn.transform.position, MuzzleSpawn.transform.rotation);
            MuzzleFlash.Emit(300);

            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetStandard();
            tracer.AddPosition(SRay.origin);
            LastRay = SRay;
            LastHitInfo = SHitInfo;
            FireOn = true;

            EjectionScript.CasingToEject = EjectionScript.StandardShellGo;
            EjectionScript.EjectBullet();
        }
    }

    /// <summary>
    /// Sets the tracer's TrailMovement from the ray and hit of the shot fired last. Duration is
    /// distance over BulletSpeed: 50 m at 100 gives 0.5 s. A BulletSpeed of zero gives an infinite
    /// duration.
    /// </summary>
    public void BulletTravel()
    {
        // If tracer is null, TrailScript keeps the component found on an earlier call.
        if(tracer != null)
        {
            TrailScript = tracer.GetComponent<TrailMovement>();
        }
        TrailScript.duration = LastHitInfo.distance / BulletSpeed;
        TrailScript.StartPos = LastRay.origin;
        TrailScript.EndPos = LastHitInfo.point;
    }

    public void FireHP()
    {
        Debug.Log("FIRED HP");
        //The spawn point is defined by the child transform, which allows motion without moving the part
        HPRay.origin = RaycastOrigin.position;
        HPRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        if (Physics.Raycast(HPRay, out HPHitInfo))
        {
            Debug.DrawLine(HPRay.origin, HPHitInfo.point, Color.blue, 5);

            elapsed = 0.0f;

            //Spawn the tracer at the ray origin, and keep the fire on so it travels along the ray
            tracer = Instantiate(tracerEffect, HPRay.origin, Quaternion.identity);
            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetHP();
            tracer.AddPosition(HPRay.origin);
            LastRay = HPRay;
            LastHitInfo = HPHitInfo;
            FireOn = true;

            EjectionScript.CasingToEject = EjectionScript.HPShellGo;
            EjectionScript.EjectBullet();
        }
    }

    public void FireAP()
    {
        Debug.Log("FIRED AP");
        //The spawn point is defined by the child transform, which allows motion without moving the part
        APRay.origin = RaycastOrigin.position;
        APRay.direction = -RaycastOrigin.forward;
        EjectionScript = EjectionGO.GetComponent<EjectionManager>();
        if (Physics.Raycast(APRay, out APHitInfo))
        {
            Debug.DrawLine(APRay.origin, APHitInfo.point, Color.black, 5);

            elapsed = 0.0f;

            //Spawn the tracer at the ray origin, and keep the fire on so it travels along the ray
            tracer = Instantiate(tracerEffect, APRay.origin, Quaternion.identity);
            TrailMaterialScript = tracer.GetComponent<TrailMaterialManager>();
            TrailMaterialScript.SetAP();
            tracer.AddPosition(APRay.origin);
            LastRay = APRay;
            LastHitInfo = APHitInfo;
            FireOn = true;

            EjectionScript.CasingToEject = EjectionScript.APShellGo;
            EjectionScript.EjectBullet();
        }
    }

    
    /// <summary>
    /// Only logs.
    /// </summary>
    public void NoAmmo()
    {
        Debug.Log("No Ammo");
    }
}
