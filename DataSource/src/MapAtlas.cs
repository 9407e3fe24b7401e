/*
 * Lazily finds the scene's MapAtlas as a static accessor and picks a random direct child's
 * MapNode.
 */
using UnityEngine;

public class MapAtlas : MonoBehaviour 
{
	private static MapAtlas m_main = null;

    public MapNode GetRandomTree()
    {
        Transform enter = MapAtlas.main.transform.GetChild(Random.Range(0, transform.childCount));
        if(null != enter)
            return enter.GetComponent<MapNode>();

        return null;
    }

    public static MapAtlas main { get { if (null == m_main) m_main = FindObjectOfType<MapAtlas>(); return m_main; } }
}
