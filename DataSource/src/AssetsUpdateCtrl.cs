/*
 * Puts the AssetUpdate singleton behind a poll-style interface. Run loads the asset config, logs
 * each group marked as present and starts the download. Callers then poll isDone, progress and
 * success, which are all read live from AssetUpdate.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetsUpdateCtrl
{
	public string updateAssetName = "UpdateAssets3";
	public void Run()
	{
		List< AssetGroup > downloads = new List<AssetGroup>();
		SingleBehaviour< AssetConfig >.main.Load();
		List< AssetConfigData.GroupState > states = SingleBehaviour< AssetConfig >.main.data.groupConfig;
		foreach( AssetConfigData.GroupState state in states )
		{
			if( state.has )
			{
				Debug.Log( "Download>>>>>>>" + state.assetGroup.ToString() );
				downloads.Add( state.assetGroup );
			}
		}
		SingleBehaviour< AssetUpdate >.main.StartDownload();
	}
	public void Release()
	{
	}
	/// <summary>
	/// True on either OK or Fail, so success has to be checked afterwards to tell the two apart.
	/// </summary>
	public bool isDone
	{
		get
		{
			return SingleBehaviour< AssetUpdate >.main.downloadResult == AssetUpdate.Result.OK ||
				SingleBehaviour< AssetUpdate >.main.downloadResult == AssetUpdate.Result.Fail;
		}
	}
	public float progress
	{
		get
		{
			return SingleBehaviour< AssetUpdate >.main.progress;
		}
	}
	public string message
	{
		get
		{
			return string.Empty;
		}
	}
	public void BackToUpdate()
	{
	}
	public bool success
	{
		get
		{
			return SingleBehaviour< AssetUpdate >.main.downloadResult == AssetUpdate.Result.OK;
		}
	}
}
