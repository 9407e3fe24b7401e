/*
 * Base for update steps run as Unity components: Start launches OnTask as a coroutine and
 * deactivates the GameObject once it finishes. Subclasses call DownloadFile, which checks the
 * relative path, starts a Download from RemoteHost.assets into the same relative path under the
 * given folder, and waits by polling its IAsyncResult each frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EasyAssets
{
    public abstract class UpdateTaskClassic : MonoBehaviourEx
    {
        protected UpdateTaskClassic()
        {
        }


        private void Start()
        {
            Debug.Log(this.name);
            StartCoroutine(Task());
        }

        protected abstract IEnumerator OnTask();

        private IEnumerator Task()
        {
            yield return StartCoroutine(OnTask());
            this.gameObject.SetActive(false);
        }


        /// <summary>
        /// Polls once per frame until the result is done, then logs an error for a failed result;
        /// it does not stop the caller.
        /// </summary>
        protected IEnumerator WaitTask(IAsyncResult result)
        {
            while (!result.isDone)
            {
                yield return new WaitForEndOfFrame();
            }

            if (!result.success)
            {
                Debug.LogError(result.error);
            }
        }

        protected IEnumerator DownloadFile(string remotePath, LocalFolder localFolder)
        {
            // Rooted paths, invalid characters and any ".." segment are refused so the destination
            // stays under localFolder; for example, "bundles/a.bundle" passes while "../a.txt" is
            // logged and skipped.
            if (!IsPathInsideFolder(remotePath))
            {
                Debug.LogError("Invalid file path:" + remotePath);
                yield break;
            }
            IAsyncResult task = Download.StartDownload(RemoteHost.assets.GetFile(remotePath), localFolder.GetFile(remotePath));
            yield return StartCoroutine(WaitTask(task));
            if (!string.IsNullOrEmpty(task.error))
            {
                Debug.Log(task.error + ":" + RemoteHost.assets.GetFile(remotePath).url);
            }
        }

        private static bool IsPathInsideFolder(string relativePath)
        {
            if (string.IsNullOrEmpty(relativePath))
            {
                return true;
            }
            if (relativePath.IndexOfAny(Path.GetInvalidPathChars()) >= 0 || Path.IsPathRooted(relativePath))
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

        protected void BreakParent()
        {
            gameObject.SetActive(false);
            transform.gameObject.SetActive(false);
        }

    }
}
