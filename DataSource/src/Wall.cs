/*
 * Raises an event carrying this wall's GameObject when the player's GameObject enters its trigger.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public string dodgeId = string.Empty;

	void OnTriggerEnter( Collider targetCollider )
	{
		if( targetCollider.gameObject == Player.main.gameObject )
		{
			EventBase.RaiseEvent( gameObject );
		}
	}
}
