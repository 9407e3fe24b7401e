/*
 * Each physics step eases toward the target: 10% of the way in rotation with world up kept, 40% in
 * position.
 */
using UnityEngine;

public class CameraForceUpward : MonoBehaviour
{
    public Transform target;

    void FixedUpdate()
    {
        transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(target.forward, Vector3.up), 0.1f);
        transform.position = Vector3.Lerp(transform.position, target.position, 0.4f);
    }
}
