/*
 * On start, replaces every child with a fresh clone of the prefab at the same world positions, and
 * draws gizmo spheres for the anchor and each child.
 */
using UnityEngine;

public class MoneyRefresh : UnityEngine.MonoBehaviour 
{
	public GameObject prefab;
    public float radius = 0.25f;

    void Start()
    {
        Transform parent = transform;
        // Positions are captured before the clear, since the children they come from are removed
        // next.
        Vector3[] positionList = new Vector3[parent.childCount];

        for (int i = 0; i < parent.childCount; i++)
        {
            positionList[i] = parent.GetChild(i).position;
        }
        ExtendTransformClear.Clear(parent);

        foreach (var pos in positionList)
        {
            var clone = CreateUtility.CloneTo(prefab, parent);
            clone.transform.position = pos;
        }
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawWireSphere(this.transform.position, radius);

        Gizmos.color = Color.yellow;
        for (int i = 0; i < this.transform.childCount;i++ )
        {
            Gizmos.DrawWireSphere(this.transform.GetChild(i).position, radius);
        }
    }
}
