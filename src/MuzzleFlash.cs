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
        // Emits one particle every frame from the Fire component's MuzzleFlash system, whether or
        // not a shot was fired.
        FireScript.MuzzleFlash.Emit(1);
    }

    public void Flash()
    {
        
    }
}
