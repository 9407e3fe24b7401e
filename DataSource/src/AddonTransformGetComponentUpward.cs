/*
 * Searches a transform and then each ancestor up to the root for components of type T:
 * GetComponentUpward returns the nearest match, and GetComponentsUpward gathers at most one per
 * level, nearest first.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AddonTransformGetComponentUpward
{
	public static T GetComponentUpward<T>( this Transform target ) where T : Component
	{
		for(  Transform t = target;
			  t != null;
			  t = t.parent )
		{
			T component = t.GetComponent<T>();

			if( null != component )
				return component;
		}

		return null;
	}

	public static T[] GetComponentsUpward<T>( this Transform target ) where T : Component
	{
		List<T> resultList = new List<T>();

		for(  Transform t = target;
			  t != null;
			  t = t.parent )
		{
			T component = t.GetComponent<T>();

			if( null != component )
				resultList.Add( component );
		}

		return resultList.ToArray();
	}
}
