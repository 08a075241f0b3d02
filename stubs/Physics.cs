// Stand-in for Unity's physics (UnityEngine): box colliders as axis-aligned boxes, raycasts against
// the active ones, a character controller that stops on a collider's top, and rigidbodies whose
// forces, torques and gravity are integrated each frame. No collisions beyond that.
namespace UnityEngine
{
    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction.normalized;
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
    }

    // The box is centred on its object, with no rotation.
    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public static class Physics
    {
        // The nearest hit along the ray within maxDistance.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity)
        {
            hitInfo = default;
            Vector3 direction = ray.direction.normalized;
            bool hit = false;
            foreach (BoxCollider box in Engine.Colliders())
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float near = 0f, far = maxDistance;
                for (int axis = 0; axis < 3; axis++)
                {
                    float a = (min[axis] - ray.origin[axis]) / direction[axis];
                    float b = (max[axis] - ray.origin[axis]) / direction[axis];
                    near = Math.Max(near, Math.Min(a, b));
                    far = Math.Min(far, Math.Max(a, b));
                }
                if (near <= far)
                {
                    hit = true;
                    maxDistance = near;
                    hitInfo = new RaycastHit { point = ray.origin + direction * near, distance = near };
                }
            }
            return hit;
        }
    }

    // The controller's feet are at its object's position.
    public class CharacterController : Component
    {
        public bool isGrounded { get; private set; }

        public void Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = false;
            foreach (BoxCollider box in Engine.Colliders())
            {
                Vector3 centre = box.transform.position;
                float top = centre.y + box.size.y / 2;
                if (Math.Abs(to.x - centre.x) <= box.size.x / 2 && Math.Abs(to.z - centre.z) <= box.size.z / 2
                    && from.y >= top - 0.001f && to.y <= top)
                {
                    to.y = top;
                    isGrounded = true;
                }
            }
            transform.position = to;
        }
    }

    // Mass 1; a force or torque acts for one frame.
    public class Rigidbody : Component
    {
        Vector3 velocity, angularVelocity, force, torque;

        public void AddForce(Vector3 force) => this.force += force;
        public void AddTorque(Vector3 torque) => this.torque += torque;

        void FixedUpdate()
        {
            velocity += (force + new Vector3(0, -9.81f, 0)) * Time.deltaTime;
            angularVelocity += torque * Time.deltaTime;
            force = torque = Vector3.zero;
            transform.position += velocity * Time.deltaTime;
            Vector3 turn = angularVelocity * (Time.deltaTime * 180f / MathF.PI);
            transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * transform.rotation;
        }
    }
}
