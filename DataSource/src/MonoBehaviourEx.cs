/*
 * Adds a cached transform and a component lookup that first tries GetComponentUpward from this
 * transform, then falls back to a scene-wide FindObjectOfType.
 */
using UnityEngine;

public class MonoBehaviourEx : MonoBehaviour
{
	private Transform m_transform;
	protected T FindComponent< T >() where T : Component
	{
		T comp = transform.GetComponentUpward< T >();
		if( null == comp )
		{
			comp = FindObjectOfType< T >();
		}
		return comp;
	}
	public new Transform transform
	{
		get
		{
			if( null == m_transform )
			{
				m_transform = base.transform;
			}
			return m_transform;
		}
	}
}
