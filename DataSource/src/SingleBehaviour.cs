/*
 * Finds the first scene instance of T on first access and caches it. If none exists, main stays
 * null and the search runs again on the next access.
 */
using UnityEngine;

public class SingleBehaviour< T > : MonoBehaviourEx where T : MonoBehaviourEx, new()
{
	private static T m_main = null;
	public static T main
	{
		get
		{
			if( null == m_main )
			{
				m_main = FindObjectOfType< T >();
			}
			return m_main;
		}
	}
	public static bool isReady
	{
		get
		{
			return null != main;
		}
	}
}
