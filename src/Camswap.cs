/*
 * Chooses between a face camera and an aim camera each frame by setting Cinemachine priorities, so
 * the higher-priority virtual camera takes over. Aim input toggles a flag and scales look
 * sensitivity. While WeaponSwap reports a swap, the face camera is forced until the swap ends.
 */
using Cinemachine;
using UnityEngine;

public class Camswap : MonoBehaviour
{
    public CinemachineVirtualCamera FaceCam;
    public CinemachineVirtualCamera ADSCam;

    public bool onoff;

    public GameObject gunAnch;
    public GameObject CamParent;
    private PlayerLook look;
    public WeaponSwap WS;

    public bool ADS;
    public bool ADSBuffer;
    public int i;
    // Start is called before the first frame update
    void Start()
    {
        look = GetComponent<PlayerLook>();
        WS = GetComponent<WeaponSwap>();
    }
    void Update()
    {

        // The aim camera lives inside the held weapon, and the held weapon can change, so this
        // lookup runs every frame.
        ADSCam = WS.AnchChildGO.GetComponentInChildren<CinemachineVirtualCamera>();

        if (WS.WeaponIsBeingSwapped)
        {
            ADSBuffer = true;
            FaceCam.Priority = 1;
            ADSCam.Priority = 0;
            Debug.Log("ran");
        }
        else
        {
            ADSBuffer = false;
        }
        // When onoff is false the aim camera wins. While a swap runs, ADSBuffer blocks both
        // branches and the forced face camera stays.
        if (onoff)
        {
            if (!ADSBuffer)
            {
                FaceCam.Priority = 1;
                ADSCam.Priority = 0;
            }

        }
        else
        {
            if (!ADSBuffer)
            {
                FaceCam.Priority = 0;
                ADSCam.Priority = 1;
            }

        }
    }

    public void functOnoffADS()
    {
        onoff = !onoff;
        ADS = true;
        // Aim sensitivity is a third of the base. For example, a lookSensitivity of 9 gives 3 on
        // each axis, and releasing aim restores 9.
        look.xSensitivity = look.lookSensitivity / 3;
        look.ySensitivity = look.lookSensitivity / 3;
        Debug.Log("ranADS");
    }

    public void functOnoffNoADS()
    {
        onoff = !onoff;
        ADS = false;
        look.xSensitivity = look.lookSensitivity;
        look.ySensitivity = look.lookSensitivity;
    }



}
