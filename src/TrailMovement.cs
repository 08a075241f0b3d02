using UnityEngine;

public class TrailMovement : MonoBehaviour
{

    public float duration = 6.0f; // in seconds
    public Fire FireScript;
    public float elapsed;
    public float percentComplete;
    public Vector3 StartPos, EndPos;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        elapsed += Time.deltaTime;
        percentComplete = elapsed / duration;
        // Vector3.Lerp clamps percentComplete to 1, so the trail stops at EndPos once elapsed
        // reaches duration.
        this.transform.position = Vector3.Lerp(StartPos, EndPos, percentComplete);
    }

}
