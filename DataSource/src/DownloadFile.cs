/*
 * A task that downloads one URL into the local cache file for path and then checks the file's MD5
 * against the expected value. A failure in any of the three steps logs and ends the task as Fail;
 * only a matching hash ends it OK.
 */
using UnityEngine;
using System.Collections;
using EasyAssets;

public class DownloadFile : TaskBase
{
	public DownloadFile(string url, string path, string oriMD5)
	{
		this.url = url;
		this.path = path;
		this.oriMD5 = oriMD5;
		state = TaskState.Run;
		// The cache file is resolved once here, and the task writes and hashes this same object.
		file = LocalIO.cache.GetFile(path);
	}

	public string oriMD5
	{
		get;private set;
	}

	public string url
	{
		get;private set;
	}

	public string path
	{
		get;private set;
	}

	public LocalFile file
	{
		get;private set;
	}

	protected override IEnumerator OnTask()
	{
		using (WWW www = new WWW(url))
		{
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
				Done(TaskState.Fail);
				yield break;
			}

			if (!WriteToFile(www))
			{
				Debug.LogError("无法复制到目标:" + path);
				Done(TaskState.Fail);
				yield break;
			}

			if (!CheckFileValid())
			{
				Debug.LogError("文件校验失败:" + path);
				Done(TaskState.Fail);
				yield break;
			}

			Done(TaskState.OK);
		}
	}

	private bool CheckFileValid()
	{
		string localMD5 = file.ComputeMD5();
		// Exact string compare, so the expected hash must use the same letter case as ComputeMD5.
		if (oriMD5 == localMD5)
		{
			return true;
		}
		Debug.LogError("实际:" + localMD5 + ",应为:" + oriMD5);
		return false;
	}

	private bool WriteToFile(WWW www)
	{
		file.WriteBytes(www.bytes);
		return true;
	}
}
