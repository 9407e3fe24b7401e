/*
 * Makes sure index.txt exists as a persistent asset, copying its text through AssetFile when it
 * does not. It then reports done with OK, all before the coroutine's only yield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaskExportAssetsIndexFile : ITaskBehaviour
{
	private void Start()
	{
		StartCoroutine( task() );
	}
	private IEnumerator task()
	{
		progress = 0.1f;
		string defaultIndexFile = "index.txt";
		if( false == AssetFile.HasPersistentAsset( defaultIndexFile ) )
		{
			progress = 0.5f;
			string text = AssetFile.ReadText( defaultIndexFile );
			AssetFile.WriteText( defaultIndexFile, text );
		}
		progress = 1;
		isDone = true;
		state = TaskState.OK;
		yield break;
	}
}
