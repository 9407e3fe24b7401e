/*
 * Resolves relative asset paths against two roots. The updatable copy under
 * persistentDataPath/assets is used when the file exists, and StreamingAssets is the fallback.
 * Reads go through WWW and block the calling thread until they finish. Writes always target the
 * persistent copy and create its folder first. WWW failures are reported through OnError and
 * logged, while file-system exceptions are only logged.
 */
using System;
using UnityEngine;
using System.IO;
using System.Text;
using System.Threading;

public static class AssetFile
{
	/// <summary>
	/// Raised with the WWW error text before that text is logged.
	/// </summary>
	public static event Action<string> OnError;
	public const string PersistentAssetSubDir = "assets";//这段路径是AssetBundle为文件添加的路径
    public const string PersistentCacheSubDir = "cache";
	private static string[] readLineSplitMark = new string[]{"\r\n", "\n", "\r"};

	public static bool HasPersistentAsset(string assetPath)
	{
		// 改为使用Persistent为位置，不是StreamingAssets
		string path = GetPersistentAssetPath(assetPath);
		return File.Exists(path);
	}

    public static void CheckOrCreateDirectory(string path)
    {
        if (!Directory.Exists(path))
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// 检查一个目录是否存在，不存在则创建
    /// </summary>
    /// <param name="filePath"></param>
    public static void CheckOrCreateDirectoryByFilePath(string filePath)
    {
        string dir = StringUtility.GetDirectoryPath(filePath);
        CheckOrCreateDirectory(dir);
    }

    /// <summary>
    /// 检查一个资源目录是否存在，不存在则创建
    /// </summary>
	/// <param name="assetsPath">Assets path.</param>
    public static void CheckOrCreateDirectoryByAssetsPath(string assetsPath)
    {
        string path = GetPersistentAssetPath(assetsPath);
        CheckOrCreateDirectoryByFilePath(path);
    }

	/// <summary>
	/// 根据相对路径，返回一个可读的URL，优先使用更新目录
	/// </summary>
	/// <param name="path"></param>
	/// <returns></returns>
	public static string ToURL(string path)
	{
		string realPath = GetRealPath(path);
		if (!realPath.Contains("://"))
		{
			realPath = "file:///" + realPath;
		}
		return realPath;
	}

	/// <summary>
	/// 就算不存在，也会返回一个路径
	/// </summary>
	/// <returns>The real path.</returns>
	/// <param name="path">Path.</param>
	public static string GetRealPath(string path)
	{
		// 优先返回PersistentPath下的路径
		string persistentPath = GetPersistentAssetPath(path);
		// Example: index.txt maps to persistentDataPath/assets/index.txt if that file exists.
		// Otherwise it maps to streamingAssetsPath/index.txt, without checking that this second
		// path exists.
		if (CustomExists(persistentPath))
		{
			return persistentPath;
		}
		// dll下的StreamingAssets
		return Application.streamingAssetsPath + "/" + path;
	}

	private static bool CustomExists(string path)
	{
		return File.Exists(path);
	}

	/// <summary>
	/// 获取更新目录
	/// </summary>
	/// <returns>The persistent path.</returns>
	public static string GetPersistentAssetPath(string assetPath)
	{
		return Application.persistentDataPath + "/" + PersistentAssetSubDir + "/" + assetPath;
	}

	public static string GetPersistentCachePath(string assetPath)
	{
		return Application.persistentDataPath + "/" + PersistentCacheSubDir + "/" + assetPath;
	}

	/// <summary>
	/// 从Assets里读取文本
	/// </summary>
	/// <returns>The text from a TextFile.txt</returns>
	public static string ReadText(string path)
	{
        try
        {
			string url = ToURL(path);
            using(WWW www = new WWW(url))
            {
                // 可能出现假死状态的BUG
                while(!www.isDone)
                {
                    Thread.Sleep(1);
                }

                // Returns null on a WWW error, the text on success, and an empty string if an
                // exception was thrown, so callers see two different failure values.
                if (!string.IsNullOrEmpty(www.error))
                {
                    Error(www.error);
                    return null;
                }
                return www.text;
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
        return string.Empty;
	}

	public static string[] ReadLines(string path)
	{
        string content = ReadText(path);
        if (!string.IsNullOrEmpty(content))
        {
            // Splitting on CR and LF separately and dropping empty entries handles every line
            // ending, but it also removes blank lines.
            return content.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }
        // Null or empty text gives an empty array.
        return new string[] { };
	}

	public static byte[] ReadBytes(string path)
	{
		string url = ToURL(path);
		Debug.Log("WWW Load:" + url);
		// Unlike ReadText, this has no try, so exceptions reach the caller. A WWW error returns
		// null.
		using (WWW www = new WWW(url))
		{
            // 可能出现假死状态的BUG
            while(!www.isDone)
            {
                Thread.Sleep(1);
            }

            if (!string.IsNullOrEmpty(www.error))
			{
				Error(www.error);
				return null;
			}
			return www.bytes;
		}
	}

	public static void WriteText(string path, string text)
	{
		string outputPath = GetPersistentAssetPath(path);
		// The directory is created outside the try, so a failure there is thrown rather than
		// logged.
		CheckOrCreateDirectoryByFilePath(outputPath);
        try
        {
            File.WriteAllText(outputPath, text, Encoding.UTF8);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
	}

    public static void WriteLines(string path, string[] lines)
    {
        string outputPath = GetPersistentAssetPath(path);
		CheckOrCreateDirectoryByFilePath(outputPath);
        try
        {
			File.WriteAllLines(outputPath, lines, Encoding.UTF8);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
    }

	public static void WriteBytes(string path, byte[] bytes)
	{
		string outputPath = GetPersistentAssetPath(path);
		CheckOrCreateDirectoryByFilePath(outputPath);
        try
        {
			File.WriteAllBytes(outputPath, bytes);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message);
        }
	}

    /// <summary>
    /// 从Assets中读取AssetBundle
    /// 需要等待界面配合
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public static AssetBundle ReadAssetBundle(string path)
    {
        byte[] bytes = ReadBytes(path);
        if (bytes == null)
        {
            return null;
        }
        // Null bytes mean the read already failed and was reported. Otherwise the bundle is built
        // synchronously from memory.
        return AssetBundle.CreateFromMemoryImmediate(bytes);
    }

	private static void Error(string errorInfo)
	{
		if (OnError != null)
		{
			OnError(errorInfo);
		}
		
		Debug.LogError(errorInfo);
	}
}
