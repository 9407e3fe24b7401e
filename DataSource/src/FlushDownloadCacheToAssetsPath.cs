/*
 * Copies downloaded files from the cache location into the assets location, once, when the
 * component starts. The coroutine builds its step objects in order, and the work happens in their
 * constructors: step 3 reads and parses the index file from the cache, and step 4 copies every
 * file the index lists. Everything runs before the first yield, so the whole flush finishes in the
 * frame Start runs. Afterwards the GameObject is deactivated.
 */
using EasyAssets;
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class FlushDownloadCacheToAssetsPath : MonoBehaviour
{
    public class Step1_CheckCache
    {
        public Step1_CheckCache()
        {
        }

        public bool Check()
        {
            return true;
        }
    }

    public class Step2_CleanOrigionAssets
    {
        public Step2_CleanOrigionAssets()
        {
        }
    }

    public class Step3_LoadNewIndexFile
    {
        public UpdateAssetsFile updateAssetsIndex
        {
            get;
            private set;
        }

        /// <summary>
        /// Reads the whole index text from the cache and parses it into an UpdateAssetsFile; an
        /// exception here escapes the coroutine before any copy.
        /// </summary>
        public Step3_LoadNewIndexFile(string indexFile)
        {
            Debug.Log("Step2_LoadNewIndexFile");
            LocalFile file = LocalIO.cache.GetFile(indexFile);
            string text = file.ReadAllText();
            this.updateAssetsIndex = new UpdateAssetsFile();
            this.updateAssetsIndex.FromText(text);
        }
    }

    public class Step4_CopyFile
    {
        public Step4_CopyFile(UpdateAssetsFile m_updateAssetsIndex)
        {
            Debug.Log("Step3_CopyFile");
            // Each entry's filePath is resolved both under the cache and under the assets
            // location, giving the copy source and destination.
            for (int i = 0; i < m_updateAssetsIndex.Count; i++)
            {
                UpdateAssetsFileItem byIndex = m_updateAssetsIndex.GetByIndex(i);
                string path = LocalIO.cache.GetFile(byIndex.filePath).path;
                string path2 = LocalIO.assets.GetFile(byIndex.filePath).path;
                try
                {
                    LocalIO.assets.GetFile(byIndex.filePath).AccessFolder();
                    // Overwrite is on, so existing asset files are replaced; a failure is logged
                    // and the loop moves on to the next entry.
                    File.Copy(path, path2, true);
                    Debug.Log("Copy:" + path + "=>" + path2);
                }
                catch (Exception exception)
                {
                    Debug.LogError(exception.Message);
                }
            }
        }
    }

    public class Step5_DeleteCache
    {
        public Step5_DeleteCache()
        {
        }
    }


    /// <summary>
    /// Path of the index file, resolved against the cache location.
    /// </summary>
    public string indexFile;

    private void Start()
    {
        base.StartCoroutine(this.OnTask());
    }

    private IEnumerator OnTask()
    {
        Step1_CheckCache cac = new Step1_CheckCache();
        if (cac.Check())
        {
            Step2_CleanOrigionAssets cleanAssets = new Step2_CleanOrigionAssets();
            Step3_LoadNewIndexFile loadIndex = new Step3_LoadNewIndexFile(this.indexFile);
            Step4_CopyFile copyFile = new Step4_CopyFile(loadIndex.updateAssetsIndex);
            Step5_DeleteCache deleteCache = new Step5_DeleteCache();
        }

        // The object is deactivated whether or not the check passed.
        base.gameObject.SetActive(false);
        yield break;
    }


}
