/*
 * Declares a component whose only member is a serializable record of guid, type and atlas strings.
 */
using System;
using UnityEngine;

// 一个资源库
public class AssetLibrary : MonoBehaviour
{
	[Serializable]
	public class Info
	{
		public string guid;
		public string type;
		public string atlas;
	}
}
