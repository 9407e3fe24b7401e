/*
 * Compares the local index.txt in LocalIO.assets with the downloaded one in LocalIO.downloads and
 * writes two lists to LocalIO.temp. Entries to delete, from UpdateAssetsFile.GetRemove, go to
 * index_delete.txt. Entries to fetch, from GetChange, go to index_download.txt, which DownloadFile
 * reads by default.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class CheckAssetsIndexFile : UpdateTaskClassic
    {
        public CheckAssetsIndexFile()
        { }

        protected override IEnumerator OnTask()
        {


            UpdateAssetsFile localFile = new UpdateAssetsFile();
            localFile.FromText(LocalIO.assets.GetFile("index.txt").ReadAllText());
            UpdateAssetsFile remoteFile = new UpdateAssetsFile();
            remoteFile.FromText(LocalIO.downloads.GetFile("index.txt").ReadAllText());

            UpdateAssetsFile deleteFile = UpdateAssetsFile.GetRemove(localFile, remoteFile);
            LocalIO.temp.GetFile("index_delete.txt").WriteAllLines(deleteFile.ToLines());
            UpdateAssetsFile changeFile = UpdateAssetsFile.GetChange(localFile, remoteFile);
            LocalIO.temp.GetFile("index_download.txt").WriteAllLines(changeFile.ToLines());

            yield break;
        }
    }
}
