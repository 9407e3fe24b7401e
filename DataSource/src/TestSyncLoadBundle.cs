using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 测试同步加载Bundle.
/// </summary>
public class TestSyncLoadBundle : MonoBehaviour
{
	public string bundlePath;
	void Start()
	{
		StartCoroutine( load() );
	}

	IEnumerator load()
	{
		// The bundle is read from StreamingAssets through a file URL.
		WWW www = new WWW("file:///" + Application.streamingAssetsPath + "/" + bundlePath );
		yield return www;
		// error is null on success.
		Debug.Log( www.error );
		Debug.Log( www.assetBundle );
	}
}
