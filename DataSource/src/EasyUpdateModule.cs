/*
 * Updates one module from the remote host in two phases. Task downloads modules/<moduleName>.txt
 * as the module index and sums the listed sizes. It then downloads into LocalIO.downloads every
 * file whose installed or cached copy does not already match its MD5. Only after all of them
 * succeed does it move every cached file into LocalIO.assets. A failed request sets error and ends
 * the task before anything is moved, so installed assets are replaced only after the whole
 * download completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EasyUpdateModule : MonoBehaviour, IAsyncResult, IDownloadResult
{
    public string moduleName;
    
    void Start()
    {
        isDone = false;
        error = string.Empty;
        success = false;
        // totalSize starts at 1 so progress reads 0, not 0 / 0, before the index arrives.
        totalSize = 1;
        completedSize = 0;
        message = string.Empty;

        StartCoroutine(Task());
    }

    IEnumerator Task()
    {
        var remoteLevelAssetsIndex = EasyAssets.RemoteHost.assets.GetFile("modules/" + moduleName + ".txt");
        var assetsIndex = new UpdateAssetsFile();
        Debug.Log("download:" + remoteLevelAssetsIndex.url);
        using (var www = new WWW(remoteLevelAssetsIndex.url))
        {
            yield return www;
            if (!string.IsNullOrEmpty(www.error))
            {
                Debug.LogError(www.error + ", url=" + remoteLevelAssetsIndex.url);
                isDone = true;
                error = www.error;
                yield break;
            }
            assetsIndex.FromText(www.text);
        }
        totalSize = 0;
        for (int i = 0; i < assetsIndex.Count; i++)
        {
            var assetInfo = assetsIndex.GetByIndex(i);
            totalSize += assetInfo.fileSize;
        }

        completedSize = 0;
        Debug.Log("download-size:" + totalSize);

        // Entries that are null or whose path IsRelativeToFolder rejects are skipped with a
        // warning here, and skipped silently in the move loop.
        for (int i = 0; i < assetsIndex.Count; i++)
        {
            var assetInfo = assetsIndex.GetByIndex(i);
            if (null == assetInfo)
            {
                Debug.LogWarning("assetInfo is null! index = " + i);
                continue;
            }
            if (!IsRelativeToFolder(assetInfo.filePath))
            {
                Debug.LogWarning("invalid path:" + assetInfo.filePath);
                continue;
            }

            var remoteAssetFile = EasyAssets.RemoteHost.assets.GetFile(assetInfo.filePath);
            message = assetInfo.filePath;

            //下载
            if (CheckNeedUpdate(assetInfo))
            {
                var localFile = EasyAssets.LocalIO.downloads.GetFile(assetInfo.filePath);
                Debug.Log("download-assets:" + remoteAssetFile.url);
                using (var www = new WWW(remoteAssetFile.url))
                {
                    yield return www;
                    if (!string.IsNullOrEmpty(www.error))
                    {
                        Debug.LogError(www.error + ", url=" + remoteAssetFile.url);
                        // A failed file ends the module with an error and no moves.
                        isDone = true;
                        error = www.error;
                        yield break;
                    }
                    localFile.WriteBytes(www.bytes);
                }
            }

            // Files that are already current still add their size, so completedSize reaches the
            // sum of the entries processed.
            completedSize += assetInfo.fileSize;

            System.GC.Collect();
        }
        Debug.Log("开始复制文件");

        // Moves every cached file the index lists, including valid ones cached by an earlier run
        // and reused above.
        for (int i = 0; i < assetsIndex.Count; i++)
        {
            var assetInfo = assetsIndex.GetByIndex(i);
            if (null == assetInfo || !IsRelativeToFolder(assetInfo.filePath))
            {
                continue;
            }
            var localCacheFile = EasyAssets.LocalIO.downloads.GetFile(assetInfo.filePath);
            var localAssetFile = EasyAssets.LocalIO.assets.GetFile(assetInfo.filePath);
            if (localCacheFile.Exists)
            {
                Debug.Log("move:" + localCacheFile.path + "=>" + localAssetFile.path);
                localCacheFile.MoveTo(localAssetFile);
            }
        }
        Debug.Log(moduleName + "更新完成!");

        message = "Finish!";
        success = true;
        isDone = true;
    }

    /// <summary>
    /// Accepts only a non-empty, non-rooted path with no .. segment between slashes or backslashes.
    /// Example: art/a.png passes, while ../a.png and /a.png fail.
    /// </summary>
    private static bool IsRelativeToFolder(string relativePath)
    {
        if (string.IsNullOrEmpty(relativePath) || System.IO.Path.IsPathRooted(relativePath))
        {
            return false;
        }
        foreach (var part in relativePath.Split('/', '\\'))
        {
            if (part == "..")
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns false when either the installed asset or the cached download already has the index's
    /// MD5, checking the asset first; otherwise the file must be fetched. Example: if the asset
    /// hash differs but the cached hash matches, no request is made and the move phase installs the
    /// cached copy.
    /// </summary>
    private static bool CheckNeedUpdate(UpdateAssetsFileItem assetInfo)
    {
        var localCacheFile = EasyAssets.LocalIO.downloads.GetFile(assetInfo.filePath);
        var localAssetFile = EasyAssets.LocalIO.assets.GetFile(assetInfo.filePath);

        if (localAssetFile.Exists)
        {
            var md5 = localAssetFile.ComputeMD5();
            var hash = assetInfo.md5Code;
            if (md5 == hash)
            {
                return false;
            }
        }
        if (localCacheFile.Exists)
        {
            var md5 = localCacheFile.ComputeMD5();
            var hash = assetInfo.md5Code;
            if (md5 == hash)
            {
                return false;
            }
        }
        return true;
    }

    #region IAsyncResult

    public string message { get; private set; }

    public float progress { get { return completedSize / (float)totalSize; } }

    public int totalSize { get; set; }

    public int completedSize { get; set; }

    public bool isDone { get; private set; }

    public string error { get; private set; }

    public bool success { get; private set; }

    #endregion
}
