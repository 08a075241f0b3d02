using UnityEngine;

/// <summary>
/// Switches this object's renderer between the Standard, AP and HP trail materials, either from the
/// debug keys or from the setters that the fire scripts call.
/// </summary>
public class TrailMaterialManager : MonoBehaviour
{
    public Material Standard, AP, HP;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        //This SHOULD work as long as the trail is within its hosts hierarchy
        Renderer TrailRenderer = GetComponent<Renderer>();
        if (Input.GetKeyDown(KeyCode.P))
        {
            TrailRenderer.material = Standard;
            Debug.Log("Material Standard");
        }

        if (Input.GetKeyDown(KeyCode.O))
        {
            TrailRenderer.material = AP;
            Debug.Log("Material AP");
        }
        if (Input.GetKeyDown(KeyCode.I))
        {
            TrailRenderer.material = HP;
            Debug.Log("Material HP");
        }
    }

    public void SetStandard()
    {
        Renderer TrailRenderer = GetComponent<Renderer>();
        TrailRenderer.material = Standard;
        Debug.Log("Material Standard");
    }
    public void SetAP()
    {
        Renderer TrailRenderer = GetComponent<Renderer>();
        TrailRenderer.material = AP;
        Debug.Log("Material AP");
    }
    public void SetHP()
    {
        Renderer TrailRenderer = GetComponent<Renderer>();
        TrailRenderer.material = HP;
        Debug.Log("Material HP");
    }
}
