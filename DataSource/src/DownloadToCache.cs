/*
 * Downloads host/path into the same relative path in the cache. Run is driven as a coroutine,
 * while progress, size and error can be polled.
 */
using UnityEngine;
using System.Collections;
using EasyAssets;

/// <summary>
/// 把某个地址的内容下载到本地的cache目录
/// </summary>
public class DownloadToCache
{
	private WWW m_www;
	private int m_size;

	// Path是相对路径
	public DownloadToCache(string host, string path)
	{
		url = host + "/" + path;
		file = LocalIO.cache.GetFile(path);
		isDone = false;
		error = string.Empty;
	}

	public IEnumerator Run()
	{
		using (m_www = new WWW(url))
		{
			yield return m_www;

			if (string.IsNullOrEmpty(m_www.error))
			{
				// 写到本地
				file.WriteBytes(m_www.bytes);
			}
			else
			{
				// On failure the cache file is not written; only the error text is kept.
				error = m_www.error;
			}
			m_size = m_www.size;
		}
		// Cleared before isDone is set, so once done, progress reads 1 and size returns the saved
		// value.
		m_www = null;
		isDone = true;
	}

	public float progress
	{
		get {
			if (m_www != null)
			{
				return m_www.progress;
			}
			else
			{
				// Reads 0 before Run starts.
				return isDone ? 1 : 0;
			}
		}
	}

	public int size
	{
		get {
			if (m_www != null)
			{
				return m_www.size;
			}
			return m_size;
		}
	}

	public string error
	{
		get;private set;
	}

	public bool isDone
	{
		get; private set;
	}

	public string url
	{
		get;private set;
	}

	public LocalFile file
	{
		get;private set;
	}
}
