/*
 * Holds the editor-side building palette for streets: prefabs and icons grouped by layout type,
 * road materials, grid brushes, and the default block, building and money prefabs.
 */
using System;
using UnityEngine;

public class StreetBuilderConfig : MonoBehaviour
{
	/// <summary>
	/// One palette entry: a prefab, the layout group it belongs to, and its icon.
	/// </summary>
	[Serializable]
	public class ObjectDefine
	{
		public ObjectLayoutType group;
		public GameObject prefab;
		public Texture2D icon;
	}




	/// <summary>
	/// 物件表
	/// </summary>
	public ObjectDefine[] objectDefine;

	public System.Collections.Generic.List<Material> roadPalette = new System.Collections.Generic.List<Material>();

	/// <summary>
	/// Grid刷子引用
	/// </summary>
	public GameObject[] gridSurfaceBrushes;

	public GameObject defaultBlockPrefab;

	public GameObject defaultBuildingPrefab;
	public Texture2D defaultBuildingTexture;
	public GameObject defaultMoneyPrefab;

}
