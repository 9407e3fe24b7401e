/*
 * Runs a resource update as one coroutine chain started from Start. On first run, the packaged
 * index, the files it lists and the config are copied from streaming assets into the persistent
 * asset folder. Then the remote config and index are fetched, and the enabled, out-of-date bundle
 * files are downloaded into the cache folder and moved into the asset folder. Last, the new index
 * and config are written locally. Stages share the static Context for folders and the asset
 * server, and m_stateCurrent points at the running stage so the component's own status properties
 * forward to it.
 */
using EasyAssets;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 封装的下载器
/// </summary>
public class EasyDownload : MonoBehaviour, IAsyncResult, IDownloadResult
{
    /// <summary>
    /// 运行上下文的封装
    /// </summary>
    static public class Context
    {
        /// <summary>
        /// 资源文件夹
        /// </summary>
        static public LocalFolder assetFolder { get { return LocalIO.persistentAssets; } }

        /// <summary>
        /// 兑换缓存文件夹
        /// </summary>
        static public LocalFolder cacheFolder { get { return LocalIO.cache; } }

        /// <summary>
        /// 资源兑换服务器
        /// </summary>
        static public RemoteHost packageFile
        {
            get
            {
                var url = Application.streamingAssetsPath;
                if (!url.Contains("://"))
                {
                    return new RemoteHost("file:///" + url);
                }
                return new RemoteHost(url);
            }
        }

        /// <summary>
        /// Stays unset until DownloadInfo.Run sets it from the host entry of the local config's
        /// AssetsServer section. DownloadFile.src reads it, so no plain DownloadFile may run before
        /// that.
        /// </summary>
        static public RemoteHost assetServer { get; set; }

        /// <summary>
        /// 快速校验模式
        /// </summary>
        static public bool fastCheckMD5 = true;

        /// <summary>
        /// 找出当前Bundle资源列表
        /// </summary>
        /// <param name="configNow"></param>
        /// <returns></returns>
        static public string[] GetValidBundleNames(EasyConfig configNow)
        {
            // Walks the Packages section; for each key whose value reads true, it takes the
            // section of that name and collects its keys once each, in first-seen order. Example:
            // Packages {core=true, extra=false} with core {ui=1, map=2} gives [ui, map], and the
            // keys of extra are ignored.
            var bundleNames = new List<string>();
            var packageConfig = configNow.Get(PackagesSelectTitle);
            packageConfig.Foreach(new Action<KeyValuePair<string, string>>((pair) =>
            {
                if (packageConfig.GetBool(pair.Key))
                {
                    var config = configNow.Get(pair.Key);
                    config.Foreach(new Action<KeyValuePair<string, string>>((packageMember) =>
                    {
                        if (!bundleNames.Contains(packageMember.Key))
                        {
                            bundleNames.Add(packageMember.Key);
                        }
                    }));
                }
            }));
            return bundleNames.ToArray();
        }
    }

    /// <summary>
    /// 下载单个文件
    /// </summary>
    private class DownloadFile
    {
        /// <summary>
        /// By default fetches one relative path from the asset server into the cache folder.
        /// isDone, success and error start cleared and only Run sets them.
        /// </summary>
        public DownloadFile(string path)
        {
            this.path = path;

            error = string.Empty;

            isDone = false;
            success = false;
        }

        virtual public RemoteFile src { get { return Context.assetServer.GetFile(path); } }
        virtual public LocalFile dest { get { return Context.cacheFolder.GetFile(path); } }
        public string path { get; private set; }

        /// <summary>
        /// Waits for the WWW request to complete. On success it writes the bytes to dest and sets
        /// success; otherwise it keeps the WWW error. isDone is set in both cases, and the using
        /// block disposes the request afterwards.
        /// </summary>
        public IEnumerator Run()
        {
            using (var www = new WWW(src.url))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    dest.WriteBytes(www.bytes);
                    success = true;
                    Debug.Log(GetType().ToString() + "=>" + src.url);
                }
                else
                {
                    Debug.LogError(GetType().ToString() + "=>" + src.url);
                    error = www.error;
                }
                isDone = true;
            }
        }

        public bool isDone { get; private set; }
        public bool success { get; private set; }
        public string error { get; private set; }

        public override string ToString()
        {
            return src.url + "=>" + dest.path;
        }
    }

    /// <summary>
    /// Reads from the packaged streaming assets and writes straight into the persistent asset
    /// folder.
    /// </summary>
    private class ExportFile : DownloadFile
    {
        public ExportFile(string path) : base(path) { }

        public override RemoteFile src { get { return Context.packageFile.GetFile(path); } }
        public override LocalFile dest { get { return Context.assetFolder.GetFile(path); } }
    }

    /// <summary>
    /// Has the same source as ExportFile but lands in the cache folder, so the exported index can
    /// be moved into place after the files it lists.
    /// </summary>
    private class ExportFileToCache : ExportFile
    {
        public ExportFileToCache(string path) : base(path) { }
        public override LocalFile dest { get { return Context.cacheFolder.GetFile(path); } }
    }

    private class Export
    {
        public Export()
        {

        }
        /// <summary>
        /// The presence of the index in the asset folder marks the export as done, so the whole
        /// export is skipped once the index exists.
        /// </summary>
        public IEnumerator Run(EasyDownload ed)
        {
            var indexFile = Context.assetFolder.GetFile(EasyDownload.IndexFileName);
            if (!indexFile.Exists)
            {
                Debug.Log("导出开始");

                // The index is exported to the cache first and moved into the asset folder only
                // after every listed file has been copied. An export cut short therefore leaves no
                // index and runs again from the start next time.
                var exportIndexFile = new ExportFileToCache(EasyDownload.IndexFileName);
                yield return ed.StartCoroutine(exportIndexFile.Run());
                var index = new UpdateAssetsFile();
                index.ReadFrom(exportIndexFile.dest);
                for (int i = 0; i < index.Count; i++)
                {
                    var item = index.GetByIndex(i);
                    var export = new ExportFile(item.filePath);
                    yield return ed.StartCoroutine(export.Run());
                }

                exportIndexFile.dest.MoveTo(indexFile);

                var exportConfigFile = new ExportFile(EasyDownload.ConfigFileName);
                yield return ed.StartCoroutine(exportConfigFile.Run());

                Debug.Log("导出完成");
            }
            else
            {
                Debug.Log("导出跳过");
            }
        }
    }

    /// <summary>
    /// Works out what to update: reads the local config, fetches and merges the remote config,
    /// fetches the remote index and builds updateFiles from it. configNow and indexNow are kept so
    /// OnTask can write them locally once the update ends.
    /// </summary>
    private class DownloadInfo : IAsyncResult, IDownloadResult
    {
        public DownloadInfo()
        {
            success = false;
            error = string.Empty;
            isDone = false;
        }

        /// <summary>
        /// Fetches the remote config into the cache, parses it as configNow, and sets true in it
        /// every package the local config enables. Only true flags are copied, so a package enabled
        /// on either side ends up enabled.
        /// </summary>
        private class MergeConfig : IAsyncResult, IDownloadResult
        {
            public MergeConfig()
            {
                isDone = false;
                success = false;
                error = string.Empty;
            }
            public IEnumerator Run(EasyDownload ed, EasyConfig configOrigion)
            {
                var downloadConfigFile = new DownloadFile(EasyDownload.ConfigFileName);
                yield return ed.StartCoroutine(downloadConfigFile.Run());
                if (!downloadConfigFile.success)
                {
                    Debug.LogError("失败!");

                    error = "下载" + EasyDownload.ConfigFileName + "失败";
                    isDone = true;
                    yield break;
                }

                this.configNow = EasyConfig.Parser.ParseDoc(downloadConfigFile.dest);

                //写入远程RES配置文件
                var packages = configOrigion.Get(EasyDownload.PackagesSelectTitle);
                packages.Foreach((pair) =>
                {
                    if (packages.GetBool(pair.Key))
                    {
                        this.configNow[EasyDownload.PackagesSelectTitle].SetBool(pair.Key, true);
                    }
                });
                // The local config is written only once the update has finished (OnTask).
                success = true;
                isDone = true;
            }

            public EasyConfig configNow { get; private set; }
            public bool success { get; private set; }
            public bool isDone { get; private set; }
            public string error { get; private set; }
            public float progress { get { return completedSize / (float)totalSize; } }
            public int totalSize { get; private set; }
            public int completedSize { get; private set; }
            public string message { get; private set; }
        }

        public IEnumerator Run(EasyDownload ed)
        {
            Debug.Log("比对开始");

            // The local config is parsed first because its AssetsServer host must be in Context
            // before MergeConfig's DownloadFile builds its source URL.
            var configOrigion = EasyConfig.Parser.ParseDoc(configOrigionFile);
            EasyDownload.Context.assetServer = new RemoteHost(configOrigion["AssetsServer"]["host"]);

            var mergeConfig = new MergeConfig();
            yield return ed.StartCoroutine(mergeConfig.Run(ed, configOrigion));
            // A failed merge ends this stage with isDone set and success false. error stays empty,
            // and OnTask checks only success.
            if (!mergeConfig.success)
            {
                Debug.Log("DownloadInfo失败");
                isDone = true;
                yield break;
            }
            configNow = mergeConfig.configNow;
            EasyDownload.Context.GetValidBundleNames(configNow);

            var downloadIndexFile = new DownloadFile(EasyDownload.IndexFileName);
            yield return ed.StartCoroutine(downloadIndexFile.Run());
            if (!downloadIndexFile.success)
            {
                error = downloadIndexFile.error;
                isDone = true;
                yield break;
            }
            MakeUpdateFiles(downloadIndexFile);

            Debug.Log("比对完成");

            isDone = true;
            success = true;
        }

        /// <summary>
        /// Keeps an entry of the new index only if its path is relative, lies under bundles/,
        /// belongs to an enabled module and is not already current locally.
        /// </summary>
        private void MakeUpdateFiles(DownloadFile downloadIndexFile)
        {
            // The old index is the one in the asset folder, which Export created on first run or
            // OnTask wrote after the last update.
            var indexOld = new UpdateAssetsFile();
            indexOld.ReadFrom(EasyDownload.Context.assetFolder.GetFile(EasyDownload.IndexFileName));

            indexNow = new UpdateAssetsFile();
            indexNow.ReadFrom(downloadIndexFile.dest);

            var validBundles = new List<string>(EasyDownload.Context.GetValidBundleNames(configNow));
            updateFiles = new UpdateAssetsFile();
            for (int i = 0; i < indexNow.Count; i++)
            {
                var node = indexNow.GetByIndex(i);
                if (!IsRelativeToFolder(node.filePath))
                {
                    Debug.LogWarning("invalid path:" + node.filePath);
                    continue;
                }
                if (!node.filePath.Contains("bundles/"))
                {
                    continue;
                }
                var name = StringUtility.GetFilename(node.filePath);
                if (!validBundles.Contains(name))
                {
                    continue;
                }
                // Fast mode trusts the old index: an entry counts as current when the old index
                // lists the same path with the same MD5 and the file exists locally. Example: new
                // entry bundles/ui.bundle with MD5 A, old entry with A and the file present, so it
                // is skipped; with a different MD5 or no old entry, it is added.
                if (EasyDownload.Context.fastCheckMD5)
                {
                    var old = indexOld.Find(node.filePath);
                    if (old != null)
                    {
                        var fileOld = EasyDownload.Context.assetFolder.GetFile(old.filePath);
                        if (fileOld.Exists && old.md5Code == node.md5Code)
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    // Full mode hashes the local file itself, so it also catches files changed on
                    // disk since the old index was written.
                    var localBundleFile = EasyDownload.Context.assetFolder.GetFile(node.filePath);
                    if (localBundleFile.Exists && localBundleFile.ComputeMD5() == node.md5Code)
                    {
                        continue;
                    }
                }
                // A matching cached copy from an earlier interrupted run is listed too, so Flush moves
                // it; Download reuses it instead of downloading it again.
                Debug.Log(node.ToString());
                updateFiles.AddNode(new UpdateAssetsFileItem(node));
            }
        }

        /// <summary>
        /// Rejects an empty or rooted path, or any path with a .. segment between slashes or
        /// backslashes. Example: bundles/a.bundle passes, while bundles/../x and /x fail.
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

        private LocalFile configOrigionFile { get { return Context.assetFolder.GetFile(EasyDownload.ConfigFileName); } }

        public UpdateAssetsFile indexNow { get; private set; }
        public UpdateAssetsFile updateFiles { get; private set; }
        public EasyConfig configNow { get; private set; }

        public bool success { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get { return completedSize / (float)totalSize; } }
        public int totalSize { get; private set; }
        public int completedSize { get; private set; }
        public string message { get; private set; }
    }

    /// <summary>
    /// Downloads each entry of updateFiles into the cache folder. totalSize is the sum of their
    /// listed sizes, fixed at construction.
    /// </summary>
    private class Download : IAsyncResult, IDownloadResult
    {
        public Download(DownloadInfo info)
        {
            this.info = info;

            isDone = false;
            success = false;

            totalSize = 0;
            for (int i = 0; i < info.updateFiles.Count; i++)
            {
                totalSize += info.updateFiles.GetByIndex(i).fileSize;
            }
        }

        public IEnumerator Run(EasyDownload ed)
        {
            message = "下载开始";
            Debug.Log(message);

            for (int i = 0; i < info.updateFiles.Count; i++)
            {
                var item = info.updateFiles.GetByIndex(i);
                var cached = Context.cacheFolder.GetFile(item.filePath);
                // A cached file whose MD5 already matches, such as one left by an earlier
                // interrupted run, counts as completed without a new request.
                if (cached.Exists && cached.ComputeMD5() == item.md5Code)
                {
                    completedSize += item.fileSize;
                    continue;
                }
                var download = new DownloadFile(item.filePath);
                Debug.Log(download.ToString());
                yield return ed.StartCoroutine(download.Run());
                // The first failed file stops this stage with error set and success false. Files
                // already in the cache stay there for the next run.
                error = download.error;
                if (!string.IsNullOrEmpty(error))
                {
                    isDone = true;
                    yield break;
                }

                completedSize += item.fileSize;
                
                // Pauses one second after each downloaded file before starting the next.
                yield return new WaitForSeconds(1);
            }
            message = "下载完成";
            Debug.Log(message);
            isDone = true;
            success = true;
        }

        public bool success { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; private set; }
        public float progress { get { return completedSize / (float)totalSize; } }
        public int totalSize { get; set; }
        public int completedSize { get; set; }
        public string message { get; set; }

        private DownloadInfo info;
    }

    /// <summary>
    /// Moves each updated file from the cache folder into the asset folder, first deleting any
    /// existing asset file at that path. It runs only after Download has succeeded for every entry.
    /// </summary>
    private class Flush : IAsyncResult, IDownloadResult
    {
        public Flush(DownloadInfo info)
        {
            this.info = info;
            success = false;
            isDone = false;
            totalSize = 0;
            for (int i = 0; i < info.updateFiles.Count; i++)
            {
                totalSize += info.updateFiles.GetByIndex(i).fileSize;
            }
        }

        public IEnumerator Run(EasyDownload ed)
        {
            message = "移动开始";
            Debug.Log(message);

            for (int i = 0; i < info.updateFiles.Count; i++)
            {
                var item = info.updateFiles.GetByIndex(i);
                var src = Context.cacheFolder.GetFile(item.filePath);
                var dest = Context.assetFolder.GetFile(item.filePath);
                if (dest.Exists)
                {
                    dest.Delete();
                }
                src.MoveTo(dest);
                completedSize += item.fileSize;
                // Yields once per file, so the moves are spread over frames and progress updates
                // between them.
                yield return new WaitForEndOfFrame();
            }

            message = "移动完成";
            Debug.Log(message);
            isDone = true;
            success = true;
        }

        public bool success { get; private set; }
        public bool isDone { get; private set; }
        public string error { get; set; }
        public float progress { get { return completedSize / (float)totalSize; } }
        public int totalSize { get; set; }
        public int completedSize { get; set; }
        public string message { get; set; }

        private DownloadInfo info;
    }

    /// <summary>
    /// Names shared by every stage: the config and index files live under these relative paths in
    /// each folder, and the Packages section lists which modules are enabled.
    /// </summary>
    public const string ConfigFileName = "config.txt";
    public const string IndexFileName = "index.txt";
    public const string PackagesSelectTitle = "Packages";
    public string enterSceneName = "DemoBundle";

    /// <summary>
    /// Builds the updater on a new GameObject named EasyDownload; the pipeline starts when Unity
    /// calls Start on it.
    /// </summary>
    public static EasyDownload Create()
    {
        var go = new GameObject();
        go.name = "EasyDownload";
        var ed = go.AddComponent<EasyDownload>();
        ed.success = false;
        return ed;
    }

    void Start()
    {
        StartCoroutine(OnTask());
    }

    /// <summary>
    /// Stages run strictly in order, each awaited as a nested coroutine: Export, then DownloadInfo,
    /// then Download and Flush only when something needs updating.
    /// </summary>
    IEnumerator OnTask()
    {
        Debug.Log("更新开始");

        var export = new Export();
        yield return StartCoroutine(export.Run(this));

        var downloadInfo = new DownloadInfo();
        yield return StartCoroutine(downloadInfo.Run(this));
        if (!downloadInfo.success)
        {
            Debug.Log("无法连接更新服务器。更新中断。");

            isDone = true;
            yield break;
        }

        // With an empty update list, the file stages are skipped, but the new index and config are
        // still written below.
        if (0 < downloadInfo.updateFiles.Count)
        {
            var download = new Download(downloadInfo);
            // m_stateCurrent points at the running stage so error, totalSize, completedSize and
            // message report it. It is cleared after Flush, so they fall back to empty and zero.
            m_stateCurrent = download;
            yield return StartCoroutine(download.Run(this));
            if (!download.success)
            {
                Debug.Log("无法连接更新服务器。更新中断。");
                isDone = true;
                yield break;
            }

            var flush = new Flush(downloadInfo);
            m_stateCurrent = flush;
            yield return StartCoroutine(flush.Run(this));
            m_stateCurrent = null;
        }

        // These are written last, so the local index and config describe the new state only after
        // the files have been moved. An interrupted run keeps the old pair and redoes the
        // comparison next time.
        downloadInfo.indexNow.WriteTo(Context.assetFolder.GetFile(IndexFileName));
        downloadInfo.configNow.WriteTo(Context.assetFolder.GetFile(ConfigFileName));

        Debug.Log("更新完成");

        isDone = true;
        success = true;
    }

    #region IAsyncResult
    private IDownloadResult m_stateCurrent;
    private bool m_isDone = false;

    public bool isDone { get { return m_isDone; } private set { m_isDone = value; } }
    public bool success { get; private set; }
    public string error
    {
        get
        {
            if (null != m_stateCurrent)
            {
                return m_stateCurrent.error;
            }
            return string.Empty;
        }
    }
    /// <summary>
    /// Forwards the active stage's counts; between stages both are zero, and 0 / 0f yields NaN.
    /// </summary>
    public float progress { get { return completedSize / (float)totalSize; } }
    public int totalSize
    {
        get
        {
            if (null != m_stateCurrent)
            {
                return m_stateCurrent.totalSize;
            }
            return 0;
        }
    }
    public int completedSize
    {
        get
        {
            if (null != m_stateCurrent)
            {
                return m_stateCurrent.completedSize;
            }
            return 0;
        }
    }
    public string message
    {
        get
        {
            if (null != m_stateCurrent)
            {
                return m_stateCurrent.message;
            }
            return string.Empty;
        }
    }
    #endregion
}
