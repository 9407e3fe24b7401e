/*
 * A map graph node whose successors are the MapNode components on its direct children, rebuilt
 * into a new array on every read.
 */
using UnityEngine;

public class MapNode : MonoBehaviour 
{
    public MapStreet[] maps;
    public MapStreet map;

    public MapEnterStage stage;

    public MapNode[] next
    {
        get
        { 
            MapNode[] list = new MapNode[transform.childCount];
            for(int i = 0; i < list.Length; i ++)
            {
                // A child without a MapNode leaves a null entry.
                list[i] = transform.GetChild(i).GetComponent<MapNode>();
            }
            return list; 
        }
    }
}
