/*
 * Fires the KS one shot per FireWeapon call. Update mirrors the MagKS round count and top round,
 * and FireKS pops a round and calls the FireNEWks method matching its name, or NoAmmo when the
 * magazine is empty. fireON is set and cleared, but FireKS does not read it.
 */
using UnityEngine;

public class MagManagerKS : MonoBehaviour
{
    //Objects
    public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;
    public GameObject HostGunGO;

    //Ammo
    public int AmmoCount;
    public MagKS MagScript;

    //Fire Scripts
    public Fire FireScript;
    public FireNEWakm NEWFireScriptAKM;
    public FireNEWmak NEWFireScriptMak;
    public FireNEWks NEWFireScriptKS;

    public GameObject BulletType;

    //For Coroutine
    public bool fireON;

    //Wep Scripts
    public WeaponSwap WeapSwap;
    // Start is called before the first frame update
    void Start()
    {
        //For a MagKS on MagChild of MagAnch
        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        // Start needs MagAnch's first child to have a MagKS on it or below it.
        MagScript = MagChildGO.GetComponentInChildren<MagKS>();
        FireScript = HostGunGO.GetComponent<Fire>();
        NEWFireScriptAKM = HostGunGO.GetComponent<FireNEWakm>();
        NEWFireScriptMak = HostGunGO.GetComponent<FireNEWmak>();
        NEWFireScriptKS = HostGunGO.GetComponent<FireNEWks>();
        AmmoCount = MagScript.AmmoCount;

        WeapSwap = GetComponentInParent<WeaponSwap>();
    }

    // Update is called once per frame
    void Update()
    {
        // AmmoCount and BulletType change only here, so within one frame they still describe the
        // magazine as it was before any round fired that frame.
        AmmoCount = MagScript.Bullets.Length;
        if (AmmoCount == 0)
        {
            BulletType = null;
        }
        else
        {
            BulletType = MagScript.Bullets[AmmoCount - 1];
        }
    }

    public void FireWeapon()
    {
        fireON = true;
        FireKS();
    }
    public void FireKS()
    {
        if (AmmoCount > 0)
        {
            MagScript.RemoveBullet();
            // Only the round named 23×75mmR gives the pellet spread. The HP and AP branches match
            // the AKM round names.
            if (BulletType.name == "23×75mmR")
            {
                NEWFireScriptKS.FireStandard();
                Debug.Log("Fore");
            }
            if (BulletType.name == "AKM (7.62×39mm) (Hollow)")
            {
                NEWFireScriptKS.FireHP();
            }
            if (BulletType.name == "AKM (7.62×39mm) (AP)")
            {
                NEWFireScriptKS.FireAP();
            }
        }
        else
        {
            // An empty magazine only logs.
            NEWFireScriptKS.NoAmmo();
        }
    }

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
}
