/*
 * Drives automatic fire for the AKM. Update mirrors the magazine's round count and top round,
 * FireWeapon starts a coroutine that fires while fireON stays true, and StopFire clears that flag.
 * Each pass of the loop pops one round from the MagAKM and calls the FireNEWakm method matching
 * the round's name. It then waits 0.25 s, which gives about four shots per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MagManagerAKM : MonoBehaviour
{
    //Objects
    public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;
    public GameObject HostGunGO;

    //Ammo
    public int AmmoCount;
    public MagAKM MagScript;

    //Fire Scripts
    public Fire FireScript;
    public FireNEWakm NEWFireScriptAKM;
    public FireNEWmak NEWFireScriptMak;
    public FireNEWks NEWFireScriptKS;

    public GameObject BulletType;

    //For Coroutine
    public bool fireON;
    private bool looping;

    //Wep Scripts
    public WeaponSwap WeapSwap;
    // Start is called before the first frame update
    void Start()
    {
        //For a MagAKM on MagChild of MagAnch
        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        MagScript = MagChildGO.GetComponentInChildren<MagAKM>();
        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();
        AmmoCount = MagScript.AmmoCount;

        WeapSwap = GetComponentInParent<WeaponSwap>();
    }

    // Update is called once per frame
    void Update()
    {
        AmmoCount = MagScript.Bullets.Length;
        if (AmmoCount == 0)
        {
            BulletType = null;
        }
        else
        {
            // The top round is the last array entry, which is the one RemoveBullet takes next.
            BulletType = MagScript.Bullets[AmmoCount - 1];
        }
    }

    public void FireWeapon()
    {
        fireON = true;
        // A loop still waiting out its 0.25 s goes on firing, so no second loop is started.
        if (!looping)
        {
            looping = true;
            StartCoroutine(FireLoopAKM());
        }
    }

    IEnumerator FireLoopAKM()
    {
        while (fireON)
        {
            if (AmmoCount > 0)
            {
                MagScript.RemoveBullet();
                // A round whose name matches none of the three strings is still removed, but
                // nothing fires.
                if (BulletType.name == "AKM (7.62×39mm)")
                {
                    NEWFireScriptAKM.FireStandard();
                }
                if (BulletType.name == "AKM (7.62×39mm) (Hollow)")
                {
                    NEWFireScriptAKM.FireHP();
                }
                if (BulletType.name == "AKM (7.62×39mm) (AP)")
                {
                    NEWFireScriptAKM.FireAP();
                }
            }
            else
            {
                // With an empty magazine the loop keeps logging every 0.25 s until StopFire is
                // called.
                NEWFireScriptAKM.NoAmmo();
            }
            yield return new WaitForSeconds(0.25f);
        }
        // This is cleared only once the loop sees fireON false, so a FireWeapon call during the
        // final wait keeps this same loop running.
        looping = false;
    }

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
}
