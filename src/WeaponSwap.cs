/*
 * Moves guns between a hand anchor and holster objects by reparenting them. The anchor's first
 * child is treated as the held gun. A weapon key starts a coroutine that raises
 * WeaponIsBeingSwapped and waits. It then stows the held gun with Deposit, parents the chosen gun
 * to the anchor and draws it with Withdraw. After a second wait it lowers the flag. Camswap reads
 * this flag to keep the face camera during the swap, and Update refreshes the held-gun references
 * every frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WeaponSwap : MonoBehaviour
{
    public GameObject GunAnch;
    public GameObject AKMGO;
    public GameObject KSGO;
    public GameObject MakarovGO;

    public GameObject BackHolder;
    public GameObject MakHolder;

    public Transform AnchChild;
    public GameObject AnchChildGO;

    public bool WeaponIsBeingSwapped;
    public float ADSBufferTime;

    public int GunCode;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The anchor is expected to hold at least one child here, because GetChild(0) throws
        // otherwise.
        AnchChild = GunAnch.transform.GetChild(0);
        AnchChildGO = AnchChild.gameObject;
    }

    public void Gun1()
    {
        // When the AKM is already held, the swap is skipped, so a repeat press only runs the
        // coroutine's waits and flag.
        if(AnchChildGO != AKMGO)
        {
            // Deposit must run first. It moves the current gun off the anchor, so the new gun,
            // appended by SetParent, becomes child 0.
            Deposit();
            AKMGO.transform.SetParent(GunAnch.transform);
            // The references are refreshed here rather than in the next Update, because Withdraw
            // reads them right away.
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("1 ran");
            Withdraw();
        }
    }

    public void Gun2()
    {
        if (AnchChildGO != KSGO)
        {
            Deposit();
            KSGO.transform.SetParent(GunAnch.transform);
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("2 ran");
            Withdraw();
        }
    }

    public void Gun3()
    {
        if (AnchChildGO != MakarovGO)
        {
            Deposit();
            MakarovGO.transform.SetParent(GunAnch.transform);
            AnchChild = GunAnch.transform.GetChild(0);
            AnchChildGO = AnchChild.gameObject;
            Debug.Log("3 ran");
            Withdraw();
        }
    }

    public void Deposit()
    {
        Debug.Log("Deposit ran");
        // Each gun goes to its own holster with a fixed local pose. The AKM also has its Animator
        // and FireNEWakm disabled while stowed.
        if(AnchChildGO == AKMGO)
        {
            AnchChild.transform.SetParent(BackHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(50, 90, 0);
            AnchChild.GetComponent<Animator>().enabled = false;
            AnchChild.GetComponent<FireNEWakm>().enabled = false;
            Debug.Log("AKM Deposited");
        }
        if (AnchChildGO == KSGO)
        {
            AnchChild.transform.SetParent(BackHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(50, 90, 0);
            Debug.Log("KS Deposited");
        }
        if (AnchChildGO == MakarovGO)
        {
            // The Makarov goes to MakHolder with a different rotation from the long guns on
            // BackHolder.
            AnchChild.transform.SetParent(MakHolder.transform);
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.Euler(-90, 180, 0);
            Debug.Log("Makarov Deposited");
        }
    }

    public void Withdraw()
    {
        Debug.Log("Withdraw ran " + AnchChildGO);
        // Withdraw replaces the pose the gun kept from its holster and sets GunCode: 1 for the
        // AKM, 2 for the KS, 3 for the Makarov.
        if (AnchChildGO == AKMGO)
        {
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.identity;
            // Turns the AKM's Animator and FireNEWakm back on, which Deposit turned off.
            AnchChild.GetComponent<Animator>().enabled = true;
            AnchChild.GetComponent<FireNEWakm>().enabled = true;
            GunCode = 1;
            Debug.Log("AKM Withdrawn");
        }
        if (AnchChildGO == KSGO)
        {
            // The KS sits 0.06 up and 0.08 forward in the anchor's local space rather than at its
            // origin.
            AnchChild.transform.localPosition = new Vector3(0, 0.06f, 0.08f);
            AnchChild.transform.localRotation = Quaternion.identity;
            GunCode = 2;
            Debug.Log("KS Withdrawn");
        }
        if (AnchChildGO == MakarovGO)
        {
            AnchChild.transform.localPosition = Vector3.zero;
            AnchChild.transform.localRotation = Quaternion.identity;
            GunCode = 3;
            Debug.Log("Makarov Withdrawn");
        }
    }

    public void InputWeapon1()
    {
        // Presses are not queued. Each press starts its own coroutine, and each coroutine clears
        // WeaponIsBeingSwapped when it ends.
        StartCoroutine(InputWeapon1Routine());
    }

    public void InputWeapon2()
    {
        StartCoroutine(InputWeapon2Routine());
    }

    public void InputWeapon3()
    {
        StartCoroutine(InputWeapon3Routine());
    }

    IEnumerator InputWeapon1Routine()
    {
        // With an ADSBufferTime of 0.2 seconds, the flag stays up for about 0.4 seconds, and the
        // gun changes at the halfway point.
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        Gun1();
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
    
    IEnumerator InputWeapon2Routine()
    {
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        Gun2();
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
    
    IEnumerator InputWeapon3Routine()
    {
        WeaponIsBeingSwapped = true;
        yield return new WaitForSeconds(ADSBufferTime);
        Gun3();
        yield return new WaitForSeconds(ADSBufferTime);
        WeaponIsBeingSwapped = false;
        Debug.Log("Weap is being swapped is off");
    }
}
