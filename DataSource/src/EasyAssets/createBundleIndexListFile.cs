/*
 * Reads the downloaded index.txt, keeps only the entries flagged isIndexFile, and writes them to
 * index_bundleindex.txt in LocalIO.temp, the file CreateCustomAssetsIndexFile loads manifest paths
 * from.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class CreateBundleIndexListFile : UpdateTaskClassic
    {
        public string allBundleIndexListPath = "index_bundleindex.txt";
        public CreateBundleIndexListFile()
        { }

        protected override IEnumerator OnTask()
        {
            UpdateAssetsFile remoteIndex = new UpdateAssetsFile();
            remoteIndex.FromLines(LocalIO.downloads.GetFile("index.txt").ReadAllLines());
            UpdateAssetsFile result = new UpdateAssetsFile();
            for (int i = 0; i < remoteIndex.Count; i++)
            {
                UpdateAssetsFileItem node = remoteIndex.GetByIndex(i);
                // The normalized path is written back into the node, so the output list holds
                // normalized paths.
                node.filePath = StringUtility.ToNormalizePath(node.filePath);
                if (node.isIndexFile)
                {
                    Debug.Log(node.filePath);
                    result.AddNode(node);
                }
            }

            LocalIO.temp.GetFile(allBundleIndexListPath).WriteAllLines(result.ToLines());

            yield break;
        }



    }
}
