/*
 * Editor gizmo that draws a yellow five-unit line along this object's local forward axis.
 */
using UnityEngine;

public class TerrainTouch : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.matrix = this.transform.localToWorldMatrix;
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(Vector3.zero, Vector3.forward * 5);
    }
}
