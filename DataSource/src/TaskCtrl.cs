/*
 * Runs a list of task components one after another from Start. Each task is activated, then polled
 * at the end of every frame until isDone, and once all have finished an event is raised for this
 * object. Tasks added by AddDownloadTask are created inactive under this object, so their own
 * Start runs only when the sequence reaches them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TaskCtrl : MonoBehaviour
{
	public string updateTasksFile;
	public List< ITaskBehaviour > tasks = new List< ITaskBehaviour >();
	private IEnumerator task()
	{
		foreach ( ITaskBehaviour task in tasks )
		{
			task.gameObject.SetActive( true );
			while( false == task.isDone )
			{
				yield return new WaitForEndOfFrame();
			}
		}
		OnUpdateCompleted();
	}
	private void OnUpdateCompleted()
	{
		EventBase.RaiseEvent( gameObject );
	}
	private void AddDownloadTask( string localDirectory, string remoteURL )
	{
		TaskUpdateAssetsFile task = new GameObject().AddComponent< TaskUpdateAssetsFile >();
		task.gameObject.SetActive( false );
		task.name = "Update Task";
		task.transform.parent = transform;
		task.localAssetDirectory = localDirectory;
		task.remoteHost = remoteURL;
		tasks.Add( task );
	}
	private void Start()
	{
		StartCoroutine( task() );
	}
}
