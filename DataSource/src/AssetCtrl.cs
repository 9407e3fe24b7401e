/*
 * A serializable list of Unity objects with a lookup by name.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class AssetCtrl
{
	[SerializeField]
	private List<UnityEngine.Object> m_assets = new List<UnityEngine.Object>();

	public T GetAsset<T>(string name) where T : UnityEngine.Object
	{
		// Linear search that returns the first asset with that name, or null when none matches or
		// the match is not a T.
		for (int i = 0; i < m_assets.Count; i++)
		{
			if (m_assets[i].name == name)
			{
				return m_assets[i] as T;
			}
		}
		return null;
	}

	public GameObject Create()
	{
		return null;
	}

	public void Refresh()
	{
	}
}
