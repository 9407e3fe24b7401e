/*
 * Draws editor gizmos in the object's local space: a green sphere at the origin and, when showGrid
 * is set, a translucent grid on the XZ plane spaced by ruler. GridSurfaceNode children read ruler
 * to snap their positions.
 */
using UnityEngine;

public class GridSurface : MonoBehaviour
{
    public bool showGrid = true;
    public int Length = 10;
    public int WidthHalf = 3;
    [HideInInspector]public float inspectorRuler = 1.0f;
    [HideInInspector]public float ruler = 1.0f;
    void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        Gizmos.color = Color.green;
        Gizmos.DrawWireSphere(Vector3.zero, 0.5f);

        if( showGrid )
        {
            Gizmos.color = new Color(0.5f,0.5f,0.5f,0.25f);
            // One line along z for each x step from -WidthHalf to WidthHalf inclusive; WidthHalf 3
            // gives 7 lines.
            for (int i = -WidthHalf; i <= WidthHalf; i++)
            {
                Gizmos.DrawLine(new Vector3(i * ruler, 0, 0), new Vector3(i * ruler, 0, Length));
            }
            for (int i = 0; i <= Length; i++)
            {
                Gizmos.DrawLine(new Vector3(-WidthHalf * ruler, 0, i * ruler), new Vector3(+WidthHalf * ruler, 0, i * ruler));
            }
        }
       
    }
}
