/*
 * Setting present passes the value on to every active ObjectLayout below this object.
 */
using UnityEngine;

public class StreetArt : MonoBehaviour {

	public bool present
	{
		set
		{
			var layouts = GetComponentsInChildren<ObjectLayout>();
			foreach (var l in layouts)
			{
				l.present = value;
			}
		}
	}


}
