/*
 * Moves this object's rigidbody up by speed every physics step after sweeping its capsule along
 * the step. A clear path moves the full step, while a hit moves the body by the gap from the
 * closest point on the capsule's bounds to the hit point. Both points are kept for gizmo drawing
 * and parked at -1000 when nothing is hit.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class PlayerMotion : MonoBehaviourEx {

    public CapsuleCollider capsule;
    public float speed = 1;
    Vector3 hitPoint;
    Vector3 hitPoint2;

    private void FixedUpdate()
    {
        var step = new Vector3(0, speed * Time.fixedDeltaTime, 0);
        Move(step);
    }

    void MoveAdd(Vector3 step)
    {
        Debug.Log(step);
        rigidbody.MovePosition(transform.position + step);
    }

    public RaycastHit Move(Vector3 step)
    {
        // Int32.MaxValue sets every layer bit except bit 31, so layer 31 is left out of the sweep.
        int layerMask = System.Int32.MaxValue;
        var hit = Raycast(step.normalized, step.magnitude, layerMask);
        if (null == hit.collider)
        {
            MoveAdd(step);
            hitPoint = new Vector3(-1000, -1000, -1000);
            hitPoint2 = new Vector3(-1000, -1000, -1000);
        }
        else
        {
            hitPoint = hit.point;
            hitPoint2 = capsule.ClosestPointOnBounds(hit.point);
            MoveAdd(hitPoint - hitPoint2);
        }
        return hit;
    }
    public RaycastHit Raycast(Vector3 direction, float distance, int layerMask)
    {
        RaycastHit hit;
        if (Physics.CapsuleCast(point1, point2, capsule.radius, direction, out hit, distance, layerMask)) {
            return hit;
        }
        return hit;
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(point1, capsule.radius/4);

        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(point2, capsule.radius / 4);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(hitPoint, capsule.radius / 4);
        Gizmos.color = Color.cyan;
        Gizmos.DrawWireSphere(hitPoint2, capsule.radius / 4);

        Gizmos.DrawLine(hitPoint2, hitPoint);
    }

    float GetCapsulePointOffset()
    {
        // Distance from the capsule's center to each end-sphere center, so height 2 and radius 0.5
        // give 0.5; it is clamped to 0 when the capsule is no taller than a sphere.
        return Mathf.Max(0f, capsule.height/2-capsule.radius);
    }

    Vector3 point1
    {
        get
        {
            return this.transform.localToWorldMatrix.MultiplyPoint(capsule.center + Vector3.up * GetCapsulePointOffset());
        }
    }
    Vector3 point2
    {
        get
        {
            return this.transform.localToWorldMatrix.MultiplyPoint(capsule.center - Vector3.up * GetCapsulePointOffset());
        }
    }
}
