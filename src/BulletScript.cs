using UnityEngine;

/// <summary>
/// Flies a spawned bullet from its start point along the shot direction (the start point's -forward,
/// as in Fire.cs), falling under gravity. Each frame it casts from where it is to where it goes next;
/// on a hit it stops at the hit point and is destroyed.
/// </summary>
public class BulletScript : MonoBehaviour
{
    private Vector3 velocity;
    private float gravity;

    public void Initialize(Transform startPoint, float speed, float gravity)
    {
        transform.position = startPoint.position;
        velocity = -startPoint.forward * speed;
        this.gravity = gravity;
    }

    // Update is called once per frame
    void Update()
    {
        velocity.y -= gravity * Time.deltaTime;
        Vector3 step = velocity * Time.deltaTime;
        RaycastHit hit;
        if (Physics.Raycast(new Ray(transform.position, step), out hit, step.magnitude))
        {
            transform.position = hit.point;
            Destroy(gameObject);
            return;
        }
        transform.position += step;
    }
}
