/*
 * Lazily creates one shared instance of a plain class the first time main is read.
 */
using UnityEngine;

public class Single< T > where T : class, new()
{
	private static T m_main = null;
	public static T main
	{
		get
		{
			if( null == m_main )
			{
				m_main = new T();
			}
			return m_main;
		}
	}
}
