/*
 * Exposes Inspector-filled prefab lists for roles, levels, level captions and views through static
 * name lookups on one scene instance. The instance is found with FindObjectOfType on first use and
 * then cached. Each lookup is a linear scan that returns the first prefab whose name matches, or
 * null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 资源管理器。Unity的prefab有3大主要元素：MonoBehaviour、Transform、MeshFilter多个（模型块）
/// </summary>
public class AssetMngr : MonoBehaviour
{
	#region 角色

	[SerializeField]
	private List<GameObject> roles = new List<GameObject>();

	#endregion

	#region 场景

	[SerializeField]
	private List<GameObject> levels = new List<GameObject>();

	[SerializeField]
	private List<GameObject> levelCaptions = new List<GameObject>();

	/// <summary>
	/// 根据场景名获取一个场景预制体
	/// </summary>
	/// <param name="levelName">Level name.</param>
	public static GameObject GetLevel(string levelName)
	{
		List<GameObject> table = main.levels;

		// 从本地读取当前场景数据
		for (int i = 0; i < table.Count; ++i)
		{
			// 找到对应的预制体
			GameObject level = table[i];
			// Null list entries are skipped, so empty Inspector slots don't break the scan.
			if (null != level && level.name == levelName)
			{
				return level;
			}
		}
		return null;
	}

	/// <summary>
	/// 场景转场画面
	/// </summary>
	/// <param name="levelName">Level name.</param>
	public static GameObject GetLevelCaption(string levelName)
	{
		List<GameObject> table = main.levelCaptions;

		// 从本地读取当前场景数据
		for (int i = 0; i < table.Count; ++i)
		{
			// 找到对应的预制体
			GameObject level = table[i];
			if (null != level && level.name == levelName)
			{
				return level;
			}
		}
		return null;
	}
	#endregion

	/// <summary>
	/// 根据名字获取一个角色预制体
	/// </summary>
	/// <param name="name">Name.</param>
	public static GameObject GetRole(string name)
	{
		// GetRole alone checks for a missing manager, and it logs both that case and an unknown
		// name.
		if (null == main)
		{
			Debug.LogError(string.Format("没找到{0}!!", typeof(AssetMngr).Name));
			return null;
		}
	
		for (int i = 0; i < main.roles.Count; ++i)
		{
			GameObject role = main.roles[i];
			if (null != role && role.name == name)
			{
				return role;
			}
		}
		
		Debug.LogError("GetRole Error!  \"" + name + "\" Not Found!");
		return null;
	}

	[Serializable]
	public class FXInfo
	{
		public string name;
		public GameObject prefab;
	}

	[SerializeField]
	private List<GameObject> viewTable = new List<GameObject>();
	public static GameObject GetView(string viewName)
	{
		List<GameObject> views = main.viewTable;
		for (int i = 0; i < views.Count; i++)
		{
			if (views[i].name == viewName)
			{
				return views[i];
			}
		}
		return null;
	}

	private static AssetMngr m_main = null;
	public static AssetMngr main
	{
		get {
			// Unity's overloaded null check is also true for a destroyed manager, so in that case
			// a replacement is searched for.
			if (m_main == null)
			{
				m_main = GameObject.FindObjectOfType<AssetMngr>();
			}
			return m_main;
		}
	}
}
