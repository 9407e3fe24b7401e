/*
 * Compares two index files: newindex.txt from LocalIO.cache and index.txt from LocalIO.assets,
 * both parsed with UpdateAssetsFile.FromText. GetChange yields the differing entries and only
 * their count is logged. The coroutine does all of this before its single yield break and then
 * ends.
 */
using UnityEngine;
using System.Collections;
using EasyAssets;

public class DownloadByLocalIndex : MonoBehaviour
{
	void Start()
	{
		StartCoroutine( OnTask() );
	}
	
	class Step1_LoadLocalIndex
	{
		public Step1_LoadLocalIndex( LocalFile localIndexFile )
		{
			updateAssetsFile = new UpdateAssetsFile();
			updateAssetsFile.FromText( localIndexFile.ReadAllText() );
		}
		public UpdateAssetsFile updateAssetsFile{ get; private set; }
	}
	

	IEnumerator OnTask()
	{
		//读取新索引表.
		Step1_LoadLocalIndex step1 = new Step1_LoadLocalIndex( LocalIO.cache.GetFile( "newindex.txt" ) );
		//读取原本地索引表（本地下载的bundle是基于原索引表的）
		UpdateAssetsFile localOrigionIndexFile  = new UpdateAssetsFile();
		localOrigionIndexFile.FromText( LocalIO.assets.GetFile( "index.txt" ).ReadAllText() );
		//比较区别得到旧的bundle列表
		UpdateAssetsFile changeAssetsIndex = UpdateAssetsFile.GetChange( localOrigionIndexFile, step1.updateAssetsFile );
		Debug.Log("发现改变:"+changeAssetsIndex.Count);
		yield break;
	}
}
