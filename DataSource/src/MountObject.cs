/*
 * Holder that on Start spawns its prefab as a child with an identity local transform, then
 * destroys its own GameObject once it has no children left.
 */
using UnityEngine;   

public class MountObject : MonoBehaviour
{
    public GameObject prefab;
    public string boneName;

	public void Start()
	{
		GameObject emptyChild = Instantiate( prefab ) as GameObject;
		// Assigning parent keeps the world placement, so the local values are reset below.
		emptyChild.transform.parent = transform;

		// Reset transform
		if( !emptyChild.activeSelf ) 
			emptyChild.SetActive( true );
		MountUtility.Reset( emptyChild.transform );
	}
    
	void Update()
	{
		if( 0 == transform.childCount )
		{
			Destroy( this.gameObject );
		}
	}
}
