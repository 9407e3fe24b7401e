/*
 * Fetches a URL into a local file with Unity's WWW in two ways. RemoteFileDownload is a coroutine
 * the caller runs. Download spawns its own GameObject, runs the transfer there, and reports
 * through IAsyncResult. That object is destroyed when the transfer ends, so callers poll isDone
 * and error rather than keep the component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class RemoteFileDownload
    {
        public RemoteFileDownload(RemoteFile srcFile, LocalFile destFile)
        {
            this.srcFile = srcFile;
            this.destFile = destFile;
        }


        public IEnumerator Run()
        {
            using (var www = new WWW(srcFile.url))
            {
                yield return www;
                // On error nothing is written and the error is not kept.
                if (string.IsNullOrEmpty(www.error))
                {
                    destFile.WriteBytes(www.bytes);
                }
            }
        }

        public RemoteFile srcFile { get; private set; }
        public LocalFile destFile { get; private set; }
    }
    public class Download : MonoBehaviour, IAsyncResult
    {
        public Download()
        {
        }

        /// <summary>
        /// Each call creates a new GameObject to host the coroutine. The coroutine only reaches its
        /// first yield here, so isDone and error are set before it can finish.
        /// </summary>
        public static IAsyncResult StartDownload(RemoteFile srcFile, LocalFile destFile)
        {
            GameObject taskGameObject = new GameObject();
            Download download = taskGameObject.AddComponent<Download>();
            download.name = "Download : " + srcFile.url;
            download.StartCoroutine(download.DownloadTask(srcFile, destFile));
            download.isDone = false;
            download.error = string.Empty;
            return download;
        }

        public bool isDone { get; private set; }

        public string error { get; private set; }

        /// <summary>
        /// True whenever error is null or empty, which includes the time before the transfer
        /// finishes.
        /// </summary>
        public bool success { get { return string.IsNullOrEmpty(error); } }

        IEnumerator DownloadTask(RemoteFile srcFile, LocalFile destFile)
        {
            using (var www = new WWW(srcFile.url))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    destFile.WriteBytes(www.bytes);
                }
                else
                {
                    error = www.error;
                }
            }
            isDone = true;
            CreateUtility.Destroy(this.gameObject);
        }
    }
}
