/*
 * Loads a shared asset bundle and its dependencies from StreamingAssets in order. An index file
 * gives the main bundle's GUID on its first line and one dependency per line after it. The
 * dependencies are downloaded first, then the main bundle, whose main asset goes to the callback.
 * A temporary GameObject runs the coroutine and is destroyed at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// shared ab资源加载器。加载磁盘ab文件包。按正确顺序加载依赖包和主包。主要用于加载关卡base数据。
/// </summary>
public class SharedLoader : MonoBehaviour
{
    class IndexFile
    {
        public string mainGuid;
        public List<string> depends = new List<string>();

        public IEnumerator Load(string index)
        {
            using (var www = new WWW(("index/" + index + ".txt").ToStreamingAssetsURL()))
            {
                yield return www;

                // On a download error the index stays empty: no main GUID and no dependencies.
                if (string.IsNullOrEmpty(www.error))
                {
                    using (var reader = new StringReader(www.text))
                    {
                        string head = reader.ReadLine();
                        // The head line's second ';' field is the main GUID, so "name;g1" gives
                        // "g1".
                        mainGuid = head.Split(';')[1];

                        while (true)
                        {
                            string line = reader.ReadLine();

                            // Reading stops at the first empty line or at the end, so entries
                            // after a blank line are ignored.
                            if (string.IsNullOrEmpty(line))
                            {
                                break;
                            }

                            depends.Add(line.Split(';')[0]);
                        }
                    }
                }
            }
        }
    }

    public static Coroutine Load(string index, Action<UnityEngine.Object> callback)
    {
        var loader = new GameObject() { name = "Load:" + index }.AddComponent<SharedLoader>();
        return loader.StartCoroutine(loader.loadIndex(index, callback));
    }

    IEnumerator loadIndex(string index, Action<UnityEngine.Object> callback)
    {
        IndexFile indexFile = new IndexFile();
        yield return StartCoroutine(indexFile.Load(index));

        foreach (var depend in indexFile.depends)
        {
            yield return StartCoroutine(loadAsset(depend, null));
        }

        yield return StartCoroutine(loadAsset(indexFile.mainGuid, callback));

        Destroy(gameObject);
    }

    IEnumerator loadAsset(string guid, Action<UnityEngine.Object> callback)
    {
        using (var www = new WWW(("shared/" + guid + ".unity3d").ToStreamingAssetsURL()))
        {
            yield return www;

            // Only the main bundle is unloaded after the callback, keeping the objects it
            // produced; dependency bundles stay loaded.
            if (callback != null)
            {
                var bundle = www.assetBundle;
                callback(bundle.mainAsset);
                bundle.Unload(false);
            }
            else
            {
                var result = www.assetBundle;
                if (null != result)
                {
                    result = null;
                }
            }
        }
    }
}

public static class ExtendStringGetURL
{
    public static string ToStreamingAssetsURL(this string streamingAssetPath)
    {
        string fullPath = Application.streamingAssetsPath + "/" + streamingAssetPath;
        if (!fullPath.Contains("://"))
        {
            fullPath = "file://" + fullPath;
        }

        return fullPath;
    }
}
