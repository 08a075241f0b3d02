/*
 * Fires the Makarov one shot per FireWeapon call, since FireLoopMak runs once and does not loop.
 * Update mirrors the MagMak round count and top round. FireLoopMak pops a round and calls the
 * FireNEWmak method matching its name, or NoAmmo when the magazine is empty.
 */
using UnityEngine;

public class MagManagerMak : MonoBehaviour
{
    //Objects
    public GameObject MagAnch;
    public Transform MagChild;
    public GameObject MagChildGO;
    public GameObject HostGunGO;

    //Ammo
    public int AmmoCount;
    public MagMak MagScript;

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
        //For a MagMak on MagChild of MagAnch
        MagChild = MagAnch.transform.GetChild(0);
        MagChildGO = MagChild.gameObject;
        // MagAnch's first child must hold a MagMak, or reading MagScript.AmmoCount below throws.
        MagScript = MagChildGO.GetComponentInChildren<MagMak>();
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
        // fireON is only set here and cleared in StopFire, and the shot below does not depend on
        // it.
        fireON = true;
        FireLoopMak();
    }
    public void FireLoopMak()
    {
        if (AmmoCount > 0)
        {
            MagScript.RemoveBullet();
            // A round whose name matches none of the three strings is removed without firing.
            if (BulletType.name == "Makarov (9x18mm) (2)")
            {
                NEWFireScriptMak.FireStandard();
            }
            if (BulletType.name == "Makarov (9x18mm) (HP)")
            {
                NEWFireScriptMak.FireHP();
            }
            if (BulletType.name == "Makarov (9x18mm) (AP)")
            {
                NEWFireScriptMak.FireAP();
            }
        }
        else
        {
            NEWFireScriptMak.NoAmmo();
        }
    }

    public void StopFire()
    {
        Debug.Log("Stop");
        fireON = false;
    }
}
