/*
 * On first launch, copies every file listed in the StreamingAssets index.txt, then update.txt,
 * into the persistent assets folder, and finally writes index.txt there. The steps run in order as
 * nested coroutines. The object deactivates itself when it is done or when nothing needs
 * exporting.
 */
using System;
using UnityEngine;
using System.Collections;

public class ExportStreamingAssets : MonoBehaviourEx
{
	private UpdateAssetsFile m_assetsIndex = new UpdateAssetsFile();
	private const string indexFilePersistentPath = "index.txt";

	private void Start()
	{
		StartCoroutine(OnTask());
	}

	private IEnumerator OnTask()
	{
		if (Step1_CheckNeedExport())
		{
			yield return StartCoroutine(Step2_LoadAssetsIndexByStreamingAssets());
			yield return StartCoroutine(Step3_CopyAssetsToPersistent());
			yield return StartCoroutine(Step4_CopyConfigFile());
		}

		gameObject.SetActive(false);
	}

	private static bool Step1_CheckNeedExport()
	{
		// Export is needed if either of the two files is missing from the persistent folder.
		return !AssetFile.HasPersistentAsset(indexFilePersistentPath)
			|| !AssetFile.HasPersistentAsset("update.txt");
	}

	private IEnumerator Step2_LoadAssetsIndexByStreamingAssets()
	{
		string url = GetStreamingAssetsURL(indexFilePersistentPath);
		using(WWW www = new WWW(url))
		{
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error);
				// An error here is only logged; the later steps still run.
				yield break;
			}

			m_assetsIndex.FromText(www.text);
		}
	}

#region Step3
	
	private IEnumerator Step3_CopyAssetsToPersistent()
	{
		for (int i = 0; i < m_assetsIndex.Count; i++)
		{
			UpdateAssetsFileItem item = m_assetsIndex.GetByIndex(i);
			yield return StartCoroutine(CopyFile(item.filePath));
		}
	}

	private IEnumerator Step4_CopyConfigFile()
	{
		// index.txt is written last, so an export that is cut short leaves it missing, and step 1
		// runs the export again on the next launch.
		yield return StartCoroutine(CopyFile("update.txt"));

		// Step5
		AssetFile.WriteLines(indexFilePersistentPath, m_assetsIndex.ToLines());
	}

	private static IEnumerator CopyFile(string filePath)
	{
		string url = GetStreamingAssetsURL(filePath);
		// Backslashes from index paths become forward slashes for the URL. A failed copy is logged
		// and skipped, and the export goes on.
		url = url.Replace('\\', '/');
		using(WWW www = new WWW(url))
		{
			yield return www;

			if (!string.IsNullOrEmpty(www.error))
			{
				Debug.LogError(www.error + ", url = " + url);
				yield break;
			}

			AssetFile.WriteBytes(filePath, www.bytes);
		}
	}
#endregion

	private static string GetStreamingAssetsURL(string path)
	{
		string url = Application.streamingAssetsPath + "/" + path;
		if (!url.Contains("://"))
		{
			url = "file:///" + url;
		}
		return url;
	}
}
