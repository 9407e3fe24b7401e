/*
 * Moves an object along the CurvySpline found above it, in fixed steps of speed per second from a
 * start distance, facing the tangent with the spline's up. A nonzero stage shifts it sideways by
 * stage times the spline's stage width. The result goes through the rigidbody when present so
 * physics sees the move.
 */
using UnityEngine;

public class RigidbodyLogic : UnityEngine.MonoBehaviour 
{
    public float speed = 5;
    public int direction = 1;

    public float stage;
    public float distance = 40;

    [SerializeField] private CurvySpline spline;
    [SerializeField] private Vector3 worldPosition;

    private float tf;

    void Start()
    {
        spline = AddonTransformGetComponentUpward.GetComponentUpward<CurvySpline>(transform);
        tf = spline.DistanceToTF(distance);
    }

    void FixedUpdate()
    {
        Vector3 up = spline.GetOrientationUpFast(tf);
        Vector3 forward = spline.GetTangent(tf);
        transform.rotation = Quaternion.LookRotation(forward, up);
        
        // Tf and direction are updated in place, and Clamp stops the object at the spline's end.
        worldPosition = spline.MoveBy(ref tf, ref direction, speed * Time.fixedDeltaTime, CurvyClamping.Clamp);
        if (stage != 0)
        {
            Vector3 diff = Quaternion.AngleAxis(90, up) * forward.normalized * stage * spline.stageWidth;
            worldPosition += diff;
        }

        if (null != rigidbody)
            rigidbody.MovePosition(worldPosition);
        else
            transform.position = worldPosition;
    }

    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.cyan;
        Gizmos.DrawLine(Vector3.zero, new Vector3(0, 0, 1));
        Gizmos.DrawWireSphere(Vector3.zero, 0.5f);
    }
}
