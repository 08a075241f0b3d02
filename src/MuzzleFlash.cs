using FMODUnity;
using UnityEngine;

public class MuzzleFlash : MonoBehaviour
{
    public Fire FireScript;
    // Start is called before the first frame update
    void Start()
    {
        FireScript = GetComponent<Fire>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Flash()
    {
        FireScript.MuzzleFlash.Emit(1);
    }
}
