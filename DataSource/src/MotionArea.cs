/*
 * Defines a box in the object's local space by center and size, maps points relative to that
 * center into world space and draws the box in green in the editor.
 */
using UnityEngine;

public class MotionArea : MonoBehaviourEx {
    public Vector3 center = new Vector3(0,0,0);
    public Vector3 area = new Vector3(10,0,10);

    public Vector3 GetPosition(Vector3 localPosition) {
        // center is added before the transform, so a local position of zero gives the box center
        // in world space, with the object's scale and rotation applied.
        return transform.localToWorldMatrix.MultiplyPoint(center+localPosition);
    }

    //调试输出
    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(center, area);
    }
}
