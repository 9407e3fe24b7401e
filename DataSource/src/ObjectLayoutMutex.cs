/*
 * Keeps one of several alternative objects. On Awake it picks a node at random, weighted by power,
 * destroys every other node's target and then this object. In the editor it outlines each
 * alternative.
 */
using UnityEngine;

public class ObjectLayoutMutex : MonoBehaviour 
{
    [System.Serializable]
    public class Node
    {
        public GameObject target;
        /// <summary>
        /// Weight handed to PowerRandom through the selector in Awake.
        /// </summary>
        public float power;
    }

    public Node[] nodes;

    public Color gizmosColor = Color.magenta;

    void Awake()
    {
        if (null != nodes && 0 < nodes.Length)
        {
            PowerRandom pr = PowerRandom.Create(nodes, (Node node) => { return node.power; });
            int choice = pr.RandomIndex();

            //destory other
            for (int i = 0; i < nodes.Length; i++)
            {
                if (choice != i)
                {
                    CreateUtility.Destroy(nodes[i].target);
                }
            }
        }
        // Runs even when nodes is null or empty.
        CreateUtility.Destroy(gameObject);
    }

    void OnDrawGizmos()
    {
        Color colorBounds = gizmosColor;
        colorBounds.a = 0.25F;
        Vector3 edgeSize = new Vector3(0.3F, 0.3F, 0.3F);
        if (null != nodes)
        {
            foreach (var node in nodes)
            {
                // Nodes with an ObjectLayout outline their instances' mesh bounds, grown by 0.3 at
                // a quarter alpha; other nodes get a unit cube at the target's position.
                ObjectLayout l = node.target.GetComponent<ObjectLayout>();
                if (null != l)
                {
                    l.DrawMeshBounds(colorBounds, edgeSize);
                }
                else
                {
                    Gizmos.DrawWireCube(node.target.transform.position, Vector3.one);
                }
            }
        }
    }
}
