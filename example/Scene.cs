/*
 * Builds the test scene in code: an inactive root of prefab objects, then the player with its
 * scripts, camera and holders, then three guns, the wiring of their references, and a floor and a
 * wall. The prefab objects sit in static fields that Gun reads, so they must exist before any gun
 * is made. Components added to an active object get Awake and OnEnable at once, before the fields
 * set after them, while Start waits for the first frame, when all wiring is done.
 */
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using FMODUnity;
using TMPro;
using UnityEngine;

/// <summary>
/// The host's part of Unity's scene file: builds the player, its three guns, the prefabs, the ground
/// and a wall, with the names, child order and values that the scripts read.
/// </summary>
public static class Scene
{
    static GameObject bullet, standardShell, hpShell, apShell;
    static ParticleSystem muzzleFlash;

    public static GameObject Build()
    {
        GameObject prefabs = Child("Prefabs", null);
        // Deactivating the root before its children are added means none of them is woken, updated
        // or found by name; their scripts first run in the clones made from them.
        prefabs.SetActive(false);
        bullet = Child("Bullet", prefabs);
        bullet.AddComponent<BulletScript>();
        GameObject trail = Child("Trail", bullet);
        var trailMaterials = trail.AddComponent<TrailMaterialManager>();
        trailMaterials.Standard = new Material { name = "Trail Standard" };
        trailMaterials.AP = new Material { name = "Trail AP" };
        trailMaterials.HP = new Material { name = "Trail HP" };
        trail.AddComponent<TrailRenderer>().material = trailMaterials.Standard;
        standardShell = Shell("Shell", prefabs);
        hpShell = Shell("Shell HP", prefabs);
        apShell = Shell("Shell AP", prefabs);
        muzzleFlash = Child("MuzzleFlash", prefabs).AddComponent<ParticleSystem>();
        GameObject[] akmRounds = Rounds(prefabs, "AKM (7.62×39mm)", "AKM (7.62×39mm) (Hollow)", "AKM (7.62×39mm) (AP)");
        GameObject[] makRounds = Rounds(prefabs, "Makarov (9x18mm) (2)", "Makarov (9x18mm) (HP)", "Makarov (9x18mm) (AP)");
        // The KS gets its own first round, then the AKM's second and third, so the two guns share
        // those two round objects.
        GameObject[] ksRounds = Rounds(prefabs, "23×75mmR").Concat(akmRounds.Skip(1)).ToArray();

        GameObject player = Child("Player", null);
        player.AddComponent<CharacterController>();
        player.AddComponent<PlayerMotor>();
        var look = player.AddComponent<PlayerLook>();
        var swap = player.AddComponent<WeaponSwap>();
        var camswap = player.AddComponent<Camswap>();
        var gunCheck = player.AddComponent<GunCheck>();
        player.AddComponent<AudioManager>();
        var ui = player.AddComponent<UIManager>();

        GameObject faceCam = Child("FaceCam", player, 0, 1.6f, 0);
        var faceCamera = faceCam.AddComponent<CinemachineVirtualCamera>();
        faceCamera.Priority = 1;
        GameObject gunAnch = Child("GunAnch", faceCam, 0.25f, -0.25f, 0.3f);
        GameObject backHolder = Child("BackHolder", player, 0, 1.3f, -0.3f);
        GameObject makHolder = Child("MakHolder", player, 0.25f, 0.9f, 0);
        ui.ammoText = Child("AmmoText", player).AddComponent<TextMeshProUGUI>();

        // Only the KS builds its magazine before its other children; capacities are 30, 6 and 8,
        // with one shoot speed of 60.
        GameObject akm = Gun("AKM", gunAnch, typeof(FireNEWakm), typeof(MagAKM), typeof(MagManagerAKM), akmRounds, 30, 60f, false);
        GameObject ks = Gun("KS", backHolder, typeof(FireNEWks), typeof(MagKS), typeof(MagManagerKS), ksRounds, 6, 60f, true);
        GameObject makarov = Gun("Makarov", makHolder, typeof(FireNEWmak), typeof(MagMak), typeof(MagManagerMak), makRounds, 8, 60f, false);

        look.cam = faceCamera;
        look.lookSensitivity = look.xSensitivity = look.ySensitivity = 30f;
        swap.GunAnch = gunAnch;
        swap.AKMGO = akm;
        swap.KSGO = ks;
        swap.MakarovGO = makarov;
        swap.BackHolder = backHolder;
        swap.MakHolder = makHolder;
        swap.ADSBufferTime = 0.1f;
        camswap.FaceCam = faceCamera;
        camswap.onoff = true;
        camswap.gunAnch = gunAnch;
        camswap.CamParent = faceCam;
        gunCheck.AKM = akm;
        gunCheck.Makarov = makarov;
        gunCheck.KS = ks;
        gunCheck.GunAnch = gunAnch;
        // Index 4 is the MagManager only for a gun built with magFirst false: the AKM's children
        // are 0 ADSCam, 1 RaycastOrigin, 2 MuzzleSpawn, 3 Ejection, 4 MagManager, whereas on the
        // KS it would be index 1.
        gunCheck.MagAKM = akm.transform.GetChild(4).GetComponent<MagManagerAKM>();
        // Added after all the wiring above, so its Awake and OnEnable already see every field set.
        player.AddComponent<InputManager>();

        // The ground's centre at -0.5 with height 1 puts its top at y = 0, where the player's feet
        // start; the wall spans x -10 to 10, y 0 to 6 and z 24.5 to 25.5.
        Child("Ground", null, 0, -0.5f, 0).AddComponent<BoxCollider>().size = new Vector3(200, 1, 200);
        Child("Wall", null, 0, 3, 25).AddComponent<BoxCollider>().size = new Vector3(20, 6, 1);
        return player;
    }

    // A gun and its children: 0 ADSCam, then RaycastOrigin, MuzzleSpawn, Ejection and MagManager,
    // with MagManager second where magFirst is set (the KS).
    static GameObject Gun(string name, GameObject holder, Type fireType, Type magType, Type managerType,
        GameObject[] rounds, int maxAmmo, float shootSpeed, bool magFirst)
    {
        GameObject gun = Child(name, holder);
        gun.AddComponent<Animator>();
        Component fire = gun.AddComponent(fireType);
        Child("ADSCam", gun, 0, 0.1f, -0.2f).AddComponent<CinemachineVirtualCamera>();
        // Kept in a delegate so the MagManager can be made before or after the other children,
        // using this gun's name, types and rounds either way.
        Action magazine = () =>
        {
            GameObject manager = Child("MagManager", gun, 0, -0.1f, 0.2f);
            Component mag = Child(name + "Mag", manager).AddComponent(magType);
            // rounds needs at least three entries; Bullets starts empty.
            Set(mag, ("MaxAmmoCount", maxAmmo), ("Bullet1", rounds[0]), ("Bullet2", rounds[1]), ("Bullet3", rounds[2]),
                ("Bullets", new GameObject[0]));
            Set(manager.AddComponent(managerType), ("MagAnch", manager), ("HostGunGO", gun));
        };
        if (magFirst)
            magazine();
        GameObject origin = Child("RaycastOrigin", gun, 0, 0.05f, 0.6f);
        // Turned 180° about Y, the origin's forward is local (0, 0, -1), so a bullet flying along
        // its -forward goes out along the gun's +z, where MuzzleSpawn sits.
        origin.transform.localRotation = Quaternion.Euler(0, 180, 0);
        GameObject muzzle = Child("MuzzleSpawn", gun, 0, 0.05f, 0.65f);
        var ejection = Child("Ejection", gun, 0.05f, 0.05f, 0.1f).AddComponent<EjectionManager>();
        ejection.StandardShellGo = standardShell;
        ejection.HPShellGo = hpShell;
        ejection.APShellGo = apShell;
        ejection.UpMultiplyer = ejection.OutMultiplyer = ejection.RotMultiplyer = 1f;
        if (!magFirst)
            magazine();
        // Set after every child exists, so each reference points at a finished object; the event
        // path is built from the gun name, as in event:/Weapons/AKM.
        Set(fire, ("GunFired", new EventReference { Path = "event:/Weapons/" + name }), ("RaycastOrigin", origin.transform),
            ("shootSpeed", shootSpeed), ("gravityForce", 9.81f), ("bulletLifetime", 3f), ("bulletPref", bullet),
            ("GunItself", gun), ("EjectionGO", ejection.gameObject), ("MuzzleFlashPref", muzzleFlash), ("MuzzleSpawn", muzzle));
        return gun;
    }

    /// <summary>
    /// With a null parent the object stays a root; the offset is applied after parenting, so it is
    /// local to the parent.
    /// </summary>
    static GameObject Child(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
    {
        var child = new GameObject(name);
        child.transform.SetParent(parent?.transform);
        child.transform.localPosition = new Vector3(x, y, z);
        return child;
    }

    static GameObject Shell(string name, GameObject prefabs)
    {
        GameObject shell = Child(name, prefabs);
        shell.AddComponent<Rigidbody>();
        return shell;
    }

    static GameObject[] Rounds(GameObject prefabs, params string[] names) => names.Select(n => Child(n, prefabs)).ToArray();

    // Sets fields by name, private ones too, as Unity's serializer would; a field the script lacks
    // is passed over.
    static void Set(Component component, params (string field, object value)[] values)
    {
        // GetField here misses private fields declared on a base class of the script, and SetValue
        // throws ArgumentException when a value's type does not fit the field.
        foreach (var (field, value) in values)
            component.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.SetValue(component, value);
    }
}
