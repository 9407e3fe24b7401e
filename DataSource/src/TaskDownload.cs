/*
 * Debug component that builds one DownloadFile from the Inspector fields on Start and polls its
 * state every frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class TaskDownload : MonoBehaviour
{
	//---------
	// 调试专用
	public string debugRemoteMD5, debugRemoteURL, debugLocalPath;
	private DownloadFile m_downloadFile;

	//---------

	public string remoteRoot, localRoot;
	// 已经保存好的文件列表
	public List<string> downloadFilePath;
	private int m_currentIndex;

	private void Start()
	{
		// Debug
		m_downloadFile = new DownloadFile(debugRemoteURL, debugLocalPath, debugRemoteMD5);
	}

	private void Update()
	{
		if (m_downloadFile != null)
		{
			// On OK or Fail, the result is logged once and the task is dropped. Any other state
			// keeps polling.
			switch (m_downloadFile.state)
			{
			case TaskState.Fail:
				Debug.Log("失败！");
				m_downloadFile = null;
				break;
			case TaskState.OK:
				Debug.Log("成功！");
				m_downloadFile = null;
				break;
			}
		}
	}

	public int CompleteDownloadCount
	{
		get {
			return m_currentIndex;
		}
	}
}
