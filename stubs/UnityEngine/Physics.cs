// Stand-in for the Unity 4 physics API: there is no physics world, so every query answers "no
// hit" (false / empty) and the colliders, rigidbodies and CharacterController only keep their
// values; CharacterController.Move moves the transform and reports no collision.
namespace UnityEngine
{
    public static class Physics
    {
        public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

        public static bool Raycast(Ray ray, float distance, int layerMask)
        {
            return false;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static bool SphereCast(Ray ray, float radius, float distance, int layerMask)
        {
            return false;
        }

        public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] SphereCastAll(Vector3 origin, float radius, Vector3 direction, float distance, int layerMask)
        {
            return new RaycastHit[0];
        }

        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
        {
            hitInfo = new RaycastHit();
            return false;
        }

        public static RaycastHit[] CapsuleCastAll(Vector3 point1, Vector3 point2, float radius, Vector3 direction, float distance, int layermask)
        {
            return new RaycastHit[0];
        }

        public static bool CheckCapsule(Vector3 start, Vector3 end, float radius)
        {
            return false;
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2)
        {
        }

        public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
        {
        }
    }

    public struct RaycastHit
    {
        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }

        public Collider collider { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;

        public bool isTrigger { get; set; }

        public virtual Bounds bounds
        {
            // Unity gives the world-space box around the collider's shape. This base gives a
            // zero-size box at the transform's position, so BoxCollider, MeshCollider and
            // CharacterController report a single point.
            get { return new Bounds(transform.position, Vector3.zero); }
        }

        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            Vector3 min = b.min;
            Vector3 max = b.max;
            // With the zero-size base bounds, any input comes back as the transform's position.
            return new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
        }
    }

    public sealed class BoxCollider : Collider
    {
    }

    public sealed class MeshCollider : Collider
    {
    }

    public sealed class CapsuleCollider : Collider
    {
        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public Vector3 center { get; set; }

        // An upright capsule, scaled by the transform.
        public override Bounds bounds
        {
            get
            {
                Vector3 scale = transform.lossyScale;
                // Rotation and any choice of capsule axis are not applied, so the box is always
                // longest along world Y. Unity's bounds follow the rotated capsule.
                Vector3 size = new Vector3(radius * 2f * scale.x, Mathf.Max(height, radius * 2f) * scale.y, radius * 2f * scale.z);
                return new Bounds(transform.localToWorldMatrix.MultiplyPoint3x4(center), size);
            }
        }
    }

    public sealed class CharacterController : Collider
    {
        public float radius { get; set; } = 0.5f;

        public float height { get; set; } = 2f;

        public CollisionFlags Move(Vector3 motion)
        {
            transform.position += motion;
            return CollisionFlags.None;
        }
    }

    public enum CollisionFlags
    {
        None = 0,
        /// <summary>
        /// Unity's enum also has Sides (1) and Above (2).
        /// </summary>
        Below = 4
    }

    public sealed class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }

        public float sleepVelocity { get; set; } = 0.14f;

        public void MovePosition(Vector3 position)
        {
            // Unity applies MovePosition during the next physics step. Here the transform moves at
            // once.
            transform.position = position;
        }

        public void AddForce(Vector3 force)
        {
            // Unity's default ForceMode.Force divides by mass and acts in the physics step. Here
            // there is no mass and the velocity changes at once. Nothing integrates velocity, so
            // the body never moves from it.
            velocity += force * Time.fixedDeltaTime;
        }
    }

    public class Collision
    {
        public Collider collider { get; set; }

        public GameObject gameObject
        {
            get { return collider == null ? null : collider.gameObject; }
        }

        public ContactPoint[] contacts { get; set; } = new ContactPoint[0];
    }

    public class ControllerColliderHit
    {
        public GameObject gameObject { get; set; }

        public Vector3 normal { get; set; }
    }

    public struct ContactPoint
    {
        public Vector3 normal { get; set; }
    }
}
