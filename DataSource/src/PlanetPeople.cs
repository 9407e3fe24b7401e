/*
 * Each frame turns this object so its local up axis points toward target.
 */
using UnityEngine;

public class PlanetPeople : MonoBehaviour
{
	public Transform target;

	void Update()
	{
		Vector3 normalDir = target.position - transform.position;

		transform.rotation = Quaternion.FromToRotation( new Vector3( 0, 1, 0 ), normalDir );
	}
}
