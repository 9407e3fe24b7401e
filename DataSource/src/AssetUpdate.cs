/*
 * Keeps local assets in step with the remote server. On Start it loads AssetConfig. When bundles
 * are used and downloading is enabled, it fetches the remote info list and, if it differs from
 * AssetInfoList's copy, downloads every not-ready file of the configured groups. Files go to the
 * downloads folder and are moved into persistent assets only after all of them succeed. Then "Do"
 * is sent.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using EasyAssets;

public class AssetUpdate : SingleBehaviour<AssetUpdate> {
    public int downloadErrorRetryCount = 3;
    public bool enableAssetDownload = false;
    public bool debugDownload = false;

    public enum Result {        Running,        OK,        Fail,    }
    /// <summary>
    /// Prefers the downloaded info list over the persistent one and caches it, so the first read
    /// fixes which list is used.
    /// </summary>
    AssetFileData curInfo {
        get {
            if (m_newInfo == null) {
                var localFile = LocalIO.downloads.GetFile(AssetInfoList.filePath);
                if (!localFile.Exists)
                    localFile = LocalIO.persistentAssets.GetFile(AssetInfoList.filePath);
                if (!localFile.Exists)
                    Debug.Log("file not found!" + AssetInfoList.filePath);
                m_newInfo = AssetFileData.LoadJson(localFile.ReadAllText());
            }
            return m_newInfo;
        }
    }
    AssetFileData m_newInfo;
    public Result downloadResult { get; private set; }


    int currentCompletedSize;
    int totalDownloadSize;
    public float progress {
        get {
            // Other states report 1, meaning finished.
            return (downloadResult == Result.Running)
                ? (currentCompletedSize + (m_currentWWW == null ? 0 : m_currentWWW.progress)) / totalDownloadSize
                : 1;
        }
    }
    
    public void Update() {
        // Resets itself so the Level04 test download starts once per toggle.
        if (debugDownload) {
            debugDownload = false;
            StartCoroutine(UpdateGroup(new[] { AssetGroup.Level04 }));
        }
    }
    public IEnumerator Start() {
        yield return StartCoroutine(StartUpdate());
        gameObject.SendMessage("Do");
    }
    IEnumerator StartUpdate() {
        SingleBehaviour<AssetConfig>.main.Load();
        // Without bundles there is nothing to fetch, so the result is OK at once.
        if (!SingleBehaviour<AssetConfig>.main.data.useBundle) {
            downloadResult = Result.OK;
            yield break;
        }

        downloadResult = Result.Running;
        if (enableAssetDownload) {
            // The remote list lands in the downloads folder. On this path curInfo is first read
            // after this, so it picks up the new list.
            yield return StartCoroutine(DownloadFile(AssetInfoList.filePath));
            if (downloadResult == Result.Fail) {
                Debug.Log("Update Fail!");
            } else if (AssetInfoList.main.data.FileInfoEqual(curInfo)) {
                Debug.Log("Update Pass!");
                downloadResult = Result.Fail;
            } else {
                Debug.Log("Update Begin!");
                yield return StartCoroutine(UpdateGroup(SingleBehaviour<AssetConfig>.main.hasGroups));
                Debug.Log("Update Finish!");
            }
        } else {
            downloadResult = Result.Fail;
        }
    }

    /// <summary>
    /// Downloads all configured groups again, without comparing info lists.
    /// </summary>
    public void StartDownload() {
        downloadResult = Result.Running;
        StartCoroutine(UpdateGroup(SingleBehaviour<AssetConfig>.main.hasGroups));
    }
    IEnumerator UpdateGroup(AssetGroup[] allAssetGroup) {
        if (!enableAssetDownload) {
            downloadResult = Result.Fail;
            yield break;
        }
        List<AssetFileData.FileInfo> downloadFiles = new List<AssetFileData.FileInfo>();
        List<AssetFileData.FileInfo> fileInfos = curInfo.fileInfos;
        foreach (AssetGroup assetGroup in allAssetGroup) {
            foreach (AssetFileData.FileInfo fileInfo in fileInfos) {
                // Files that pass CheckReady are skipped. A group listed twice adds its files
                // twice.
                if (fileInfo.assetGroup == assetGroup && !fileInfo.CheckReady()) {
                    downloadFiles.Add(fileInfo);
                }
            }
        }
        // Entries ending in assetconfig.txt are dropped, so this pass never downloads the config.
        downloadFiles.RemoveAll(info => info.filePath.EndsWith("assetconfig.txt"));
        foreach (var fileInfo in downloadFiles) {
            // Every path is checked before any download starts, so one bad entry aborts the update
            // with nothing written.
            if (!IsRelativeAssetPath(fileInfo.filePath)) {
                Debug.LogError("Invalid asset path:" + fileInfo.filePath);
                downloadResult = Result.Fail;
                yield break;
            }
        }

        totalDownloadSize = 0;
        currentCompletedSize = 0;
        // Byte total for progress. For example, files of 300 and 700 bytes give 1000.
        foreach (var fileInfo in downloadFiles)
            totalDownloadSize += fileInfo.fileLength;

        foreach (var fileInfo in downloadFiles) {
            yield return StartCoroutine(DownloadFile(fileInfo.filePath));
            currentCompletedSize += fileInfo.fileLength;
            if (downloadResult == Result.Fail) {
                Debug.Log("download fail:" + fileInfo.filePath);
                yield break;
            }
        }

        // Moves start only after every download succeeded, so a failed update leaves persistent
        // assets untouched.
        foreach (AssetFileData.FileInfo fileInfo in downloadFiles) {
            yield return StartCoroutine(OverrideFile(fileInfo));
        }

        downloadResult = Result.OK;
    }
    IEnumerator DownloadFile(string filePath) {
        var url = AssetConfig.main.data.GetRemoteAssetUrl(filePath);
        var file = LocalIO.downloads.GetFile(filePath);
        // Tries up to downloadErrorRetryCount times, waiting one second after each error. With 3,
        // the third failure waits two more seconds and sets Fail.
        for (int i = 0; i < downloadErrorRetryCount; i++) {
            using (var www = new WWW(url)) {
                Debug.Log("[Download]" + url + "...");
                m_currentWWW = www;
                yield return www;
                if (string.IsNullOrEmpty(www.error)) {
                    file.WriteBytes(www.bytes);
                    m_currentWWW = null;
                    Debug.Log("[Download]" + url + "=>" + file.path);
                    break;
                } else {
                    Debug.LogError("Download failed:" + www.error);
                    yield return new WaitForSeconds(1);
                    m_currentWWW = null;
                }
            }
            if (i == downloadErrorRetryCount - 1) {
                Debug.LogError("Download assets overtime!url=" + url);
                Debug.Log("Retry for 2 Second..");
                yield return new WaitForSeconds(2);
                downloadResult = Result.Fail;
            }
        }
    }
    WWW m_currentWWW;
    /// <summary>
    /// Rejects empty, rooted or ".."-containing paths. "bundles/a.assetBundle" passes, while
    /// "/etc/a" and "x/../y" fail.
    /// </summary>
    static bool IsRelativeAssetPath(string path) {
        if (string.IsNullOrEmpty(path) || path.IndexOfAny(System.IO.Path.GetInvalidPathChars()) >= 0)
            return false;
        if (System.IO.Path.IsPathRooted(path))
            return false;
        foreach (var part in path.Split('/', '\\')) {
            if (part == "..")
                return false;
        }
        return true;
    }
    IEnumerator OverrideFile(AssetFileData.FileInfo fileInfo) {
        var srcFile = LocalIO.downloads.GetFile(fileInfo.filePath);
        var destFile = LocalIO.persistentAssets.GetFile(fileInfo.filePath);
        Debug.Log("Override:" + srcFile.path + "=>" + destFile.path);
        // Moves a completed download into persistent assets, one file per frame.
        srcFile.MoveTo(destFile);
        yield return new WaitForEndOfFrame();
    }
}
