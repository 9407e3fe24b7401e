/*
 * Spawns the prefab named by resourceId from Resources under this object.
 */
using UnityEngine;

public class CmdLoadResource : CmdBase {

	public string resourceId;

	protected override void OnDo(){
		GameObject go = Instantiate (Resources.Load<GameObject>(resourceId)) as GameObject;
		go.name = resourceId;
		go.transform.parent = transform;
	}

}
