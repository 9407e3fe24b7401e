/*
 * Finds and caches the scene instance of T. When none exists, it creates a new GameObject carrying
 * T and sends it OnAutoCreate so it can set itself up.
 */
using UnityEngine;

public class SingleBehaviourAuto< T > : MonoBehaviourEx where T : MonoBehaviourEx, new()
{
	private static T m_main = null;
	public static T main
	{
		get
		{
			if( null == m_main )
			{
				m_main = FindObjectOfType< T >();
				if( null == m_main )
				{
					GameObject go = new GameObject();
					m_main = go.AddComponent< T >();
					m_main.SendMessage( "OnAutoCreate" );
				}
			}
			return m_main;
		}
	}
}
