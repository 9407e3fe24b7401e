/*
 * Downloads each relative path in paths into LocalIO.downloads, one after another, through the
 * base class DownloadFile coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace EasyAssets
{
    public class DownloadToCache : UpdateTaskClassic
    {
        public DownloadToCache()
        { }
        public string[] paths;

        protected override IEnumerator OnTask()
        {
            foreach (var path in paths)
            {
                yield return StartCoroutine(DownloadFile(path, LocalIO.downloads));
            }
        }
    }
}
