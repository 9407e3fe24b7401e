/*
 * Works out which bundles an update must fetch. It downloads the remote index.txt into the cache.
 * For each .bundle entry whose file name is among the requested bundles, it walks the bundle
 * manifests recursively and collects every reachable bundle into downloadBundles. It then writes a
 * reduced index to extendPath in the cache, keeping entries outside the bundles folder and only
 * the collected bundles inside it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using EasyAssets;
using System.Collections;

/// <summary>
/// 扩展JSON解析。只解析当前的bundle，其依赖的bundle会被提取出来，求并集
/// </summary>
public class UpdateBundleProbe : TaskBase
{
	#region #0基础数据

	private string extendPath;
	/// <summary>
	/// Filled by TaskCheckBundle, where the membership test is what stops a bundle being visited
	/// twice.
	/// </summary>
	private List<string> downloadBundles = new List<string>();

	public UpdateBundleProbe(string host, string[] dependBundles, string extendPath)
	{
		this.host = host;
		// Copied, so later changes to the caller's array have no effect.
		this.dependBundles = new List<string>(dependBundles);
		this.extendPath = extendPath;
		this.downloadByte = 0;
	}
	#endregion
	public string host
	{
		get;private set;
	}

	// 需要提取出依赖的bundle个数
	private List<string> dependBundles
	{
		get;set;
	}
	protected override IEnumerator OnTask()
	{
		DownloadToCache downloadIndex = new DownloadToCache(host, "index.txt");
		Debug.Log("Load:" + downloadIndex.url);
		yield return StartCoroutine(downloadIndex.Run());

		// A failed index download ends the task as Fail before anything is written.
		if (!string.IsNullOrEmpty(downloadIndex.error))
		{
			Debug.LogError(downloadIndex.error);
			Done(TaskState.Fail);
			yield break;
		}

		UpdateAssetsFile indexsFile = new UpdateAssetsFile();
		indexsFile.FromText(downloadIndex.file.ReadAllText());
		Debug.Log("Save Index To:" + downloadIndex.file.path);

		for (int i = 0; i < indexsFile.Count; i++)
		{
			UpdateAssetsFileItem item = indexsFile.GetByIndex(i);
			if (!item.filePath.EndsWith(".bundle", StringComparison.OrdinalIgnoreCase))
			{
				continue;
			}

			// 这个bundle的名字
			string bundleName = StringUtility.GetFilename(item.filePath);

			// Only requested bundles start a walk; their dependencies are added by the recursion.
			if (dependBundles.Contains(bundleName))
			{
				yield return TaskMngr.main.StartCoroutine(TaskCheckBundle(bundleName));
			}
		}

		// 以下的，就是对应到当前需要的资源
		UpdateAssetsFile newAssetsFile = new UpdateAssetsFile();
		for (int i = 0; i < indexsFile.Count; i++)
		{
			UpdateAssetsFileItem item = indexsFile.GetByIndex(i);
			// Entries outside the bundles folder are always kept; entries inside it are kept only
			// if they were collected above.
			if (item.inBundlesFolder)
			{
				// 这个文件是在bundles下的
				string bundleName = StringUtility.GetFilename(item.filePath);
				Debug.Log("包:" + bundleName);
				if (!this.downloadBundles.Contains(bundleName))
				{
					// 跳过这个
					continue;
				}
				else
				{
					Debug.Log("下>>>>>" + bundleName);
				}
			}
			newAssetsFile.AddNode(item);
		}

		LocalFile local = LocalIO.cache.GetFile(extendPath);
		local.WriteAllLines(newAssetsFile.ToLines());

		// 完成！
		Done(TaskState.OK);
	}

	/// <summary>
	/// 读出一个Bundle后，下载这个Bundle的配置表
	/// </summary>
	/// <param name="bundleName"></param>
	/// <returns></returns>
	private IEnumerator TaskCheckBundle(string bundleName)
	{
		if (!IsRelativeBundleName(bundleName))
		{
			Debug.LogError("无效的包名:" + bundleName);
			yield break;
		}

		if (!this.downloadBundles.Contains(bundleName))
		{
			// The name is recorded before its manifest is fetched. A cycle where A depends on B
			// and B depends on A therefore stops at the second visit, and each manifest is fetched
			// only once.
			this.downloadBundles.Add(bundleName);

			// 这个就是这个Bundle对应的配置表
			string path = "bundles/" + bundleName + ".txt";
			DownloadToCache download = new DownloadToCache(host, path);
			yield return StartCoroutine(download.Run());

			// Adds the size of the manifest text download, not the size of the bundle.
			this.downloadByte += download.size;

			BundleManifest manifest = new BundleManifest();
			BundleManifestSerializer serializer = new BundleManifestSerializer(manifest);
			serializer.ReadFromText(download.file.ReadAllText());

			for (int i = 0; i < manifest.dependBundles.Count; i++)
			{
				// 没处理过的ORANGE、RED才需要抉择
				// 如果记录过，那么这个bundle，一定要下载
				if (this.downloadBundles.Contains(manifest.dependBundles[i]))
				{
				}
				else
				{
					yield return TaskMngr.main.StartCoroutine(TaskCheckBundle(manifest.dependBundles[i]));
				}
			}
		}
	}

	private static bool IsRelativeBundleName(string bundleName)
	{
		if (string.IsNullOrEmpty(bundleName))
		{
			return true;
		}
		// Rejects rooted paths, anything with a colon and any .. segment, so names stay under
		// bundles/. For example, ui/main passes and ui/../x fails.
		if (bundleName.StartsWith("/") || bundleName.StartsWith("\\") || bundleName.Contains(":"))
		{
			return false;
		}
		foreach (string part in bundleName.Split('/', '\\'))
		{
			if (part == "..")
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 返回下载时的Bundle的名字
	/// </summary>
	/// <value>The name of the download bundle.</value>
	public string[] totalBundles
	{
		get {
			// Returns a copy, so callers can't change the collected list.
			return downloadBundles.ToArray();
		}
	}

	public int downloadByte
	{
		get;private set;
	}
}
