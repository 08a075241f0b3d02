/*
 * Routes fire input to the gun that is first under the anchor. It compares that child against the
 * known gun transforms and calls the matching magazine manager. The child is re-read every frame
 * in Update, so the route follows weapon swaps.
 */
using UnityEngine;

public class GunCheck : MonoBehaviour
{
    public GameObject AKM;
    public GameObject Makarov;
    public GameObject KS;
    public MagManagerAKM MagAKM;
    public MagManagerMak MagMak;
    public MagManagerKS MagKS;
    public GameObject GunAnch;
    public Transform AnchChild;
    public bool fireON;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        AnchChild = GunAnch.transform.GetChild(0);
    }

    public void _GunCheck()
    {
        // The magazine manager is found by child index: 4 for the AKM and Makarov, 1 for the KS.
        // Reordering a gun's children changes which component is found.
        if(AnchChild == AKM.transform)
        {
            MagAKM = AnchChild.GetChild(4).GetComponent<MagManagerAKM>();
            MagAKM.FireWeapon();
        }

        if (AnchChild == Makarov.transform)
        {
            MagMak = AnchChild.GetChild(4).GetComponent<MagManagerMak>();
            MagMak.FireWeapon();
        }

        if (AnchChild == KS.transform)
        {
            MagKS = AnchChild.GetChild(1).GetComponent<MagManagerKS>();
            MagKS.FireWeapon();
        }
    }

    /// <summary>
    /// On release, only the AKM's fireON flag is cleared.
    /// </summary>
    public void StopFire()
    {
        if (AnchChild == AKM.transform)
        {
            MagAKM = AnchChild.GetChild(4).GetComponent<MagManagerAKM>();
            MagAKM.fireON = false;
        }
    }
}
