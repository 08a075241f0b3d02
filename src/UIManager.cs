using UnityEngine;
using TMPro;
using Cinemachine;

public class UIManager : MonoBehaviour
{
    public TextMeshProUGUI ammoText;
    public GunCheck GC;
    public int ammo;
    public string ammoString;
    // Start is called before the first frame update
    void Start()
    {
        GC = GetComponent<GunCheck>();
    }

    // Update is called once per frame
    void Update()
    {
        ammo = GC.MagAKM.AmmoCount;
        ammoString = ammo.ToString();
        ammoText.text = ammoString;
    }
}
