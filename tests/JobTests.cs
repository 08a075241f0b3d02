/*
 * Drives a built scene through simulated input and engine time, then checks positions, camera
 * priorities, magazine contents and the console log. Each test's constructor resets the static
 * engine, sends console output into a StringWriter, builds the scene and runs 0.1 s before the
 * test acts. Tap and Choose wrap press, run and release cycles, and the other helpers look objects
 * up by name. Sounds, animator triggers, "No Ammo" and errors are checked by counting text in that
 * captured log.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Cinemachine;
using TMPro;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs, each driven from the start as a player drives it: build the scene, press, wait, read.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Mouse control paths, passed to Engine.Press, Engine.Release and Tap just like keyboard
    /// paths.
    /// </summary>
    const string Fire = "<Mouse>/leftButton", Aim = "<Mouse>/rightButton";
    /// <summary>
    /// Collects everything written to Console after the constructor redirects it; xUnit builds a
    /// new instance per test, so Count sees only the current test's output.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly GameObject player;

    /// <summary>
    /// Reset comes first so no static state from an earlier test reaches this scene, and the
    /// redirect comes before Scene.Build so anything printed while building is counted too.
    /// </summary>
    public JobTests()
    {
        Engine.Reset();
        Console.SetOut(log);
        player = Scene.Build();
        Engine.Run(0.1f);
    }

    /// <summary>
    /// Each tap holds the control for 0.02 s and then leaves it released for 0.02 s, so Tap(path,
    /// 4) spends 0.16 s of engine time.
    /// </summary>
    static void Tap(string path, int times = 1)
    {
        for (int i = 0; i < times; i++)
        {
            Engine.Press(path);
            Engine.Run(0.02f);
            Engine.Release(path);
            Engine.Run(0.02f);
        }
    }

    /// <summary>
    /// The extra 0.3 s covers the swap: the swap test shows the new gun is not in hand right after
    /// the tap, but it is 0.3 s later.
    /// </summary>
    static void Choose(string key)
    {
        Tap("<Keyboard>/" + key);
        Engine.Run(0.3f);
    }

    static T Get<T>(string name) where T : class => GameObject.Find(name).GetComponent<T>();
    static string[] Names(GameObject[] objects) => objects.Select(o => o.name).ToArray();
    /// <summary>
    /// The gun in hand is GunAnch's first child, and its own first child carries the aiming camera.
    /// </summary>
    static Transform Held => GameObject.Find("GunAnch").transform.GetChild(0);
    /// <summary>
    /// Regex.Escape makes the text match literally, so the parentheses, dots and slashes in the
    /// searched messages count as themselves.
    /// </summary>
    int Count(string text) => Regex.Matches(log.ToString(), Regex.Escape(text)).Count;

    [Fact]
    public void WalkMovesThePlayerTheWayItFaces()
    {
        // This yaw makes forward +x (the look test checks forward.x = 1 for it), so one second of
        // W ending near x = 5, z = 0 means about 5 units a second straight ahead, with y staying
        // on the ground.
        Engine.Look(150, 0);
        Engine.Run(0.02f);
        Engine.Press("<Keyboard>/w");
        Engine.Run(1f);
        Assert.InRange(player.transform.position.x, 4.9f, 5.1f);
        Assert.InRange(player.transform.position.z, -0.1f, 0.1f);
        Assert.Equal(0f, player.transform.position.y, 3);
    }

    [Fact]
    public void LookTurnsThePlayerAndPitchesFaceCam()
    {
        // With the same yaw, a pitch input of 50 gives FaceCam forward.y = 0.5, which is a 30°
        // tilt because sin 30° = 0.5.
        Engine.Look(150, 50);
        Engine.Run(0.02f);
        Assert.Equal(1f, player.transform.forward.x, 3);
        Assert.Equal(0.5f, GameObject.Find("FaceCam").transform.forward.y, 3);
    }

    [Fact]
    public void LookPitchStopsAtEightyDegrees()
    {
        // Inputs of 1000 and then -2000 overshoot in both directions, yet forward.y stops at ±sin
        // 80°, so the pitch is held within -80° to 80°.
        Engine.Look(0, 1000);
        Engine.Run(0.02f);
        Assert.Equal(MathF.Sin(80 * MathF.PI / 180), GameObject.Find("FaceCam").transform.forward.y, 3);
        Engine.Look(0, -2000);
        Engine.Run(0.02f);
        Assert.Equal(-MathF.Sin(80 * MathF.PI / 180), GameObject.Find("FaceCam").transform.forward.y, 3);
    }

    [Fact]
    public void JumpRisesAndLandsAgain()
    {
        // The player is 2 to 4 units up after 0.3 s and back at exactly 0 by 2.3 s, so the fall
        // stops at ground level.
        Tap("<Keyboard>/space");
        Engine.Run(0.3f);
        Assert.InRange(player.transform.position.y, 2f, 4f);
        Engine.Run(2f);
        Assert.Equal(0f, player.transform.position.y, 3);
    }

    [Fact]
    public void JumpInTheAirDoesNothing()
    {
        Tap("<Keyboard>/space");
        Engine.Run(0.3f);
        // The second press comes while the player is airborne, and the peak over the next 2 s
        // stays between 4 and 4.6, the band of a single jump.
        Tap("<Keyboard>/space");
        float top = 0f;
        for (int i = 0; i < 100; i++, Engine.Run(0.02f))
            top = Math.Max(top, player.transform.position.y);
        Assert.InRange(top, 4f, 4.6f);
    }

    [Fact]
    public void AimingGivesTheGunsCameraPriorityAndCutsSensitivity()
    {
        var faceCam = Get<CinemachineVirtualCamera>("FaceCam");
        var adsCam = Held.GetChild(0).GetComponent<CinemachineVirtualCamera>();
        var look = player.GetComponent<PlayerLook>();
        // While Aim is held, FaceCam drops from priority 1 to 0, the held gun's camera rises to 1
        // and x sensitivity falls from 30 to 10; releasing restores all three.
        Engine.Press(Aim);
        Engine.Run(0.04f);
        Assert.Equal((0, 1, 10f), (faceCam.Priority, adsCam.Priority, look.xSensitivity));
        Engine.Release(Aim);
        Engine.Run(0.04f);
        Assert.Equal((1, 0, 30f), (faceCam.Priority, adsCam.Priority, look.xSensitivity));
    }

    [Fact]
    public void SwapPutsTheChosenGunInHandAndHoldsOffAimingMeanwhile()
    {
        var faceCam = Get<CinemachineVirtualCamera>("FaceCam");
        // Aim stays held through the swap, yet FaceCam keeps priority 1 until the swap ends, and
        // after that the aim applies to the Makarov's camera while the AKM rests on BackHolder.
        Engine.Press(Aim);
        Tap("<Keyboard>/3");
        Assert.Equal(1, faceCam.Priority);
        Engine.Run(0.3f);
        Assert.Equal("Makarov", Held.name);
        Assert.Equal("BackHolder", GameObject.Find("AKM").transform.parent.name);
        Assert.Equal((0, 1), (faceCam.Priority, Held.GetChild(0).GetComponent<CinemachineVirtualCamera>().Priority));
    }

    [Fact]
    public void ChoosingTheHeldGunDoesNothing()
    {
        // Key 1 picks the AKM already in hand, so no "Deposit ran" may appear in the log.
        Choose("1");
        Assert.Equal("AKM", Held.name);
        Assert.Equal(0, Count("Deposit ran"));
    }

    [Fact]
    public void KeysLoadEveryMagazineAndVUnloadsTheTopRound()
    {
        // z, x and c each add one round to all three magazines, and v then removes the round on
        // top of each, leaving the two names listed per magazine.
        Tap("<Keyboard>/z");
        Tap("<Keyboard>/x");
        Tap("<Keyboard>/c");
        Tap("<Keyboard>/v");
        Assert.Equal(0, Count("Exception"));
        Assert.Equal(new[] { "AKM (7.62×39mm)", "AKM (7.62×39mm) (Hollow)" }, Names(Get<MagAKM>("AKMMag").Bullets));
        Assert.Equal(new[] { "Makarov (9x18mm) (2)", "Makarov (9x18mm) (HP)" }, Names(Get<MagMak>("MakarovMag").Bullets));
        Assert.Equal(new[] { "23×75mmR", "AKM (7.62×39mm) (Hollow)" }, Names(Get<MagKS>("KSMag").Bullets));
    }

    [Fact]
    public void VOnEmptyMagazinesDoesNothing()
    {
        // With every magazine empty, v logs no exception and all three stay empty.
        Tap("<Keyboard>/v");
        Assert.Equal(0, Count("Exception"));
        Assert.Equal(0, Get<MagAKM>("AKMMag").Bullets.Length + Get<MagMak>("MakarovMag").Bullets.Length + Get<MagKS>("KSMag").Bullets.Length);
    }

    [Fact]
    public void LoadingStopsAtMaxAmmoCount()
    {
        // Eight loads fill the AKM and Makarov magazines to 8, but the KS magazine stops at 6, so
        // each magazine has its own limit and further loads change nothing.
        Tap("<Keyboard>/z", 8);
        Assert.Equal(6, Get<MagKS>("KSMag").Bullets.Length);
        Assert.Equal(8, Get<MagMak>("MakarovMag").Bullets.Length);
        Assert.Equal(8, Get<MagAKM>("AKMMag").Bullets.Length);
    }

    [Fact]
    public void AkmFiresTheTopRoundFourTimesASecondWhileHeldAndStopsOnRelease()
    {
        // Five rounds go in, with the x round on top; holding Fire for 1 s shoots four of them and
        // leaves one. The first bullet's HP trail and HP shell show that firing takes the top
        // round.
        Tap("<Keyboard>/z", 4);
        Tap("<Keyboard>/x");
        Engine.Press(Fire);
        Engine.Run(0.02f);
        GameObject bullet = GameObject.Find("Bullet(Clone)");
        float startY = bullet.transform.position.y;
        Assert.Equal("Trail HP", bullet.transform.GetChild(0).GetComponent<TrailRenderer>().material.name);
        Assert.NotNull(GameObject.Find("Shell HP(Clone)"));
        Assert.True(GameObject.Find("MuzzleFlash(Clone)").GetComponent<ParticleSystem>().particleCount > 0);
        Engine.Run(0.98f);
        Engine.Release(Fire);
        Engine.Run(1f);
        Assert.Equal(4, Count("FMOD: event:/Weapons/AKM at"));
        Assert.Equal(4, Count("Animator AKM: Shoot"));
        Assert.Single(Get<MagAKM>("AKMMag").Bullets);
        Assert.Null(GameObject.Find("MuzzleFlash(Clone)"));
        // Unity's bool conversion reports the first bullet as destroyed, but its last position can
        // still be read: z = 24.5, and lower than where it started.
        Assert.False(bullet);
        Assert.Equal(24.5f, bullet.transform.position.z, 3);
        Assert.True(bullet.transform.position.y < startY);
        // Refilling to eight and then firing a 0.1 s press, a release and a 0.9 s hold adds only
        // four more shots, so a quick re-press does not go beyond four a second.
        Tap("<Keyboard>/z", 7);
        Engine.Press(Fire);
        Engine.Run(0.1f);
        Engine.Release(Fire);
        Engine.Run(0.04f);
        Engine.Press(Fire);
        Engine.Run(0.9f);
        Assert.Equal(8, Count("FMOD: event:/Weapons/AKM at"));
    }

    [Fact]
    public void MakarovFiresOneRoundAPress()
    {
        // One sound over a full second of holding, plus a second Shoot from a fresh tap, shows one
        // shot per press.
        Choose("3");
        Tap("<Keyboard>/z", 3);
        Engine.Press(Fire);
        Engine.Run(1f);
        Assert.Equal(1, Count("FMOD: event:/Weapons/Makarov at"));
        Engine.Release(Fire);
        Engine.Run(0.02f);
        Tap(Fire);
        Assert.Equal(2, Count("Animator Makarov: Shoot"));
    }

    [Fact]
    public void KsFiresEightPelletsFromOneShell()
    {
        // One shell spawns eight bullets but only one sound and one round. The two shells loaded
        // next are fired top-first, so c's AP casing appears before x's HP casing.
        Choose("2");
        Tap("<Keyboard>/z", 2);
        Tap(Fire);
        Assert.Equal(8, Engine.Roots.Count(o => o.name == "Bullet(Clone)"));
        Assert.Equal(1, Count("FMOD: event:/Weapons/KS at"));
        Assert.Single(Get<MagKS>("KSMag").Bullets);
        Tap("<Keyboard>/x");
        Tap("<Keyboard>/c");
        Tap(Fire, 2);
        Assert.Equal(new[] { "Shell AP(Clone)", "Shell HP(Clone)" }, Names(Engine.Roots.Where(o => o.name.StartsWith("Shell ")).ToArray()));
        Engine.Run(1f);
        Assert.Null(GameObject.Find("MuzzleFlash(Clone)"));
    }

    [Fact]
    public void EmptyMagazineFiresNothingAndSaysNoAmmo()
    {
        // Each gun is fired once with an empty magazine, giving one "No Ammo" apiece, with no
        // sound and no bullet.
        foreach (string gun in new[] { "1", "2", "3" })
        {
            Choose(gun);
            Tap(Fire);
        }
        Assert.Equal(3, Count("No Ammo"));
        Assert.Equal(0, Count("Exception") + Count("FMOD"));
        Assert.Null(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void AmmoTextShowsTheAkmMagazinesCount()
    {
        Tap("<Keyboard>/z", 2);
        Engine.Run(0.02f);
        Assert.Equal("2", Get<TextMeshProUGUI>("AmmoText").text);
    }

    [Fact]
    public void TrailKeysSetALiveTrailsMaterial()
    {
        Tap("<Keyboard>/z");
        Tap(Fire);
        var trail = GameObject.Find("Bullet(Clone)").transform.GetChild(0).GetComponent<TrailRenderer>();
        foreach (var (key, material) in new[] { ("o", "Trail AP"), ("i", "Trail HP"), ("p", "Trail Standard") })
        {
            Tap("<Keyboard>/" + key);
            Assert.Equal(material, trail.material.name);
        }
    }

    [Fact]
    public void RaycastFireSendsATracerAlongEachShotToItsHit()
    {
        // The tracer template sits under an inactive parent, so it stays inactive in the
        // hierarchy.
        var prefabs = new GameObject("TracerPrefabs");
        prefabs.SetActive(false);
        var tracer = new GameObject("Tracer");
        tracer.transform.SetParent(prefabs.transform);
        var materials = tracer.AddComponent<TrailMaterialManager>();
        materials.Standard = new Material { name = "Standard" };
        materials.HP = new Material { name = "HP" };
        materials.AP = new Material { name = "AP" };
        tracer.AddComponent<TrailMovement>();
        var rifle = new GameObject("Rifle");
        var origin = new GameObject("RaycastOrigin");
        origin.transform.SetParent(rifle.transform);
        origin.transform.localRotation = Quaternion.Euler(0, 180, 0);
        var fire = rifle.AddComponent<Fire>();
        rifle.AddComponent<MuzzleFlash>();
        fire.RaycastOrigin = origin.transform;
        // Both fields point at the same TrailRenderer.
        fire.tracerEffect = fire.tracer = tracer.AddComponent<TrailRenderer>();
        fire.BulletSpeed = 50;
        fire.MuzzleFlash = new GameObject("Flash").AddComponent<ParticleSystem>();
        fire.MuzzleSpawn = origin;
        fire.EjectionGO = GameObject.Find("Ejection");
        var ejection = fire.EjectionGO.GetComponent<EjectionManager>();
        Engine.Run(0.1f);
        Assert.Equal(0, fire.MuzzleFlash.particleCount);
        // Each row gives the fire method, the rifle's x, and the expected trail material and
        // casing. The tracer ends at the rifle's own x and height with z = 24.5, compared through
        // ToString so only the formatted digits must agree.
        var shots = new (Action shot, float x, string material, string casing)[]
        {
            (fire.FireStandard, -2f, "Standard", "Shell(Clone)"),
            (fire.FireHP, 0f, "HP", "Shell HP(Clone)"),
            (fire.FireAP, 2f, "AP", "Shell AP(Clone)"),
        };
        foreach (var (shot, x, material, casing) in shots)
        {
            rifle.transform.position = new Vector3(x, 1.4f, 0);
            shot();
            Engine.Run(1f);
            Assert.Equal(new Vector3(x, 1.4f, 24.5f).ToString(), fire.tracer.transform.position.ToString());
            Assert.Equal(material, fire.tracer.material.name);
            Assert.Equal(casing, ejection.SpawnedCasing.name);
        }
        TrailRenderer lastTracer = fire.tracer;
        GameObject lastCasing = ejection.SpawnedCasing;
        // With the rifle turned half round, FireHP leaves both the tracer and the last casing
        // exactly as they were.
        rifle.transform.rotation = Quaternion.Euler(0, 180, 0);
        fire.FireHP();
        Assert.Same(lastTracer, fire.tracer);
        Assert.Same(lastCasing, ejection.SpawnedCasing);
    }
}
