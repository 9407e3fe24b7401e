/*
 * Editor gizmo that previews points on a circle in the local y-z plane: two boundary lines span
 * Field degrees from startAngle, and count evenly spaced samples can show normals, tangents and
 * reverse tangents.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlanetSpline : MonoBehaviour
{
    public float startAngle = 0f;
    public float radius = 1f;
    public float Field = 30f;
    public int count = 10;

    public bool showTangents = false;
    public bool showIntangents = false;
    public bool showNormals = false;

    public float tangentLength = 5f;
    public float normalLength = 1f;

    void OnDrawGizmos()
    {
        // Drawing happens in local space, so the circle follows this object's position, rotation
        // and scale.
        Gizmos.matrix = transform.localToWorldMatrix;

        //绘制两条标志线
        Gizmos.DrawLine(Vector3.zero, GetPoint(startAngle, radius));
        Gizmos.DrawLine(Vector3.zero, GetPoint(startAngle + Field, radius));

        //绘制count根指示线
        for (int i = 0; i < count; ++i)
        {
            // Both ends are included: count 10 and Field 30 place samples every 30/9 degrees.
            float ratio = i / (count - 1f);

            float angle = startAngle + ratio * Field;

            if(showNormals)
            {
                Gizmos.color = Color.yellow;
                Gizmos.DrawLine(GetPoint(angle, radius), GetPoint(angle, radius + normalLength));
            }

            if (showTangents)
            {
                Gizmos.color = Color.cyan;
                Vector3 src = GetPoint(angle, radius);
                Gizmos.DrawLine(src, src + GetTangent(angle, radius) * tangentLength);
            }

            if (showIntangents)
            {
                Gizmos.color = Color.red;
                Vector3 src = GetPoint(angle, radius);
                Gizmos.DrawLine(src, src + -GetTangent(angle, radius) * tangentLength);
            }
        }

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(Vector3.zero, radius);
	}

    public static Vector3 GetTangent(float angle, float radius)
    {
        Vector3 normalVector = GetPoint(angle, radius).normalized;
        // Crossing the x axis with the outward normal gives the direction of increasing angle in
        // the y-z plane.
        return Vector3.Cross(Vector3.right, normalVector).normalized;
    }
        
    public static Vector3 GetPoint(float angle, float radius) 
    {
        // Converts degrees to radians; angle 0 gives (0, radius, 0) and 90 gives (0, 0, radius).
        float a = angle / 180 * Mathf.PI;
        return new Vector3(0f, radius * Mathf.Cos(a), radius * Mathf.Sin(a));
    }     
}
