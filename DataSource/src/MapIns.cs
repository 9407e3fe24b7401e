/*
 * Component that holds a reference to a MapNode for the scene.
 */
using UnityEngine;

public class MapIns : MonoBehaviour 
{
	public MapNode node;

    public void LoadNext()
    {

    }
	
}
