/*
 * Fetches every entry of an index list in LocalIO.temp, index_download.txt by default, into
 * LocalIO.downloads, one file at a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class DownloadFile : UpdateTaskClassic
    {
        public string updateAssetIndexFile = "index_download.txt";
        public DownloadFile()
        { }
        protected override IEnumerator OnTask()
        {
            LocalFile indexTxtFile = LocalIO.temp.GetFile(updateAssetIndexFile);
            UpdateAssetsFile index = new UpdateAssetsFile();
            index.FromText(indexTxtFile.ReadAllText());
            for (int i = 0; i < index.Count; i++)
            {
                UpdateAssetsFileItem node = index.GetByIndex(i);
                LocalFile downloadFile = LocalIO.downloads.GetFile(node.filePath);
                // A file that already exists and whose MD5 matches the index entry is skipped and
                // logged as passed, so reruns fetch only missing or changed files.
                if (downloadFile.Exists && downloadFile.ComputeMD5() == node.md5Code)
                {
                    Log.updateAssets.Write("Pass:" + node.filePath);
                }
                else
                {
                    yield return StartCoroutine(this.DownloadFile(node.filePath, LocalIO.downloads));
                    Log.updateAssets.Write("Done:" + node.filePath);
                }
            }

        }
    }

}
