/*
 * Holds the asset settings (target platform, download server, bundle mode and per-group flags) and
 * stores them as pretty-printed JSON in assetconfig.txt under the persistent assets folder. The
 * AssetConfig component loads the file on Start, then sends a Do message on its GameObject. Other
 * code reads data through the component's main instance.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyAssets;
using LitJson;

/// <summary>
/// Asset 配置数据
/// </summary>
[Serializable]
public class AssetConfigData{
	
	[Serializable]
	public class GroupState{
		public AssetGroup assetGroup;
		public bool has;
	}

	public BuildPlatform platform = BuildPlatform.Android;
	public string downloadServerUrl = String.Empty;
	public string downloadServerUploadPath = String.Empty;
	public bool useBundle = true;
	//友好的无序集合
	public List<GroupState> groupConfig=new List<GroupState>();

	public AssetConfigData(){
	}

	public bool GetGroupEnable (AssetGroup group)
	{
		// Returns the flag of the first entry for the group, or false when there is none.
		// GetEnable below behaves the same way.
		foreach (var v in groupConfig) {
			if (v.assetGroup == group) {
				return v.has;
			}
		}
		return false;
	}
	/// <summary>
	/// Loads from the json.
	/// </summary>
	/// <returns>The load json.</returns>
	/// <param name="json">Json.</param>
	public static AssetConfigData LoadJson(string json){
		return JsonMapper.ToObject<AssetConfigData>(json);
	}
	
	/// <summary>
	/// To the json.
	/// </summary>
	/// <returns>The json.</returns>
	public string ToJson(){
		return JsonFormatter.PrettyPrint (JsonMapper.ToJson(this));
	}

	public string GetDownloadURL (){
		return downloadServerUrl + "/" + platform;
	}

	public bool GetEnable (AssetGroup group)
	{
		foreach(var v in this.groupConfig)
		{
			if(v.assetGroup==group){
				return v.has;
			}
		}
		return false;
	}

	public void SetEnable (AssetGroup group, bool enable)
	{
		// Updates the first matching entry or appends a new one, so this method never adds a
		// duplicate entry.
		foreach (var v in this.groupConfig) {
			if(v.assetGroup==group){
				v.has=enable;
				return;
			}
		}
		//若没有此group,重新添加
		GroupState group1 = new GroupState ();
		group1.assetGroup = group;
		group1.has = enable;

		this.groupConfig.Add (group1);
	}

	public string GetRemoteAssetUrl(string assetPath){
		string result = this.GetDownloadURL () + "/" + assetPath;
		if(!result.Contains("://")){
			result = "file:///" + result;
		}
		return result;
	}
}

/// <summary>
/// Asset config.
/// </summary>
[Serializable]
public class AssetConfig:SingleBehaviour<AssetConfig> {

	public const string filePath = "assetconfig.txt";

	public AssetConfigData data=new AssetConfigData();

	#region 查询参数

	public AssetGroup[] hasGroups{
		get{
			List<AssetGroup> groups = new List<AssetGroup> ();
			foreach (var v in this.data.groupConfig) {
				// Lists each group once if any of its entries is enabled, in the order the groups
				// first appear.
				if (v.has && !groups.Contains (v.assetGroup)) {
					groups.Add (v.assetGroup);
				}
			}
			return groups.ToArray();
		}
	}

	#endregion

	/// <summary>
	/// 保存为json文件
	/// </summary>
	public void Save(){
		LocalFile pFile = LocalIO.persistentAssets.GetFile (filePath);
		pFile.WriteText (data.ToJson());
	}

	/// <summary>
	/// 从json文件加载
	/// </summary>
	public void Load(){
		LocalFile pFile = LocalIO.persistentAssets.GetFile (filePath);
		data = AssetConfigData.LoadJson (pFile.ReadAllText ());
	}

	IEnumerator Start () {
			Debug.Log ("LoadAssetConfig:Persistent");
			Load();
		// Sent after Load, so any receiver on this GameObject sees the loaded data.
		gameObject.SendMessage("Do");
		yield break;
	}
}
