/*
 * Loads the enabled bundles from the persistent asset folder in the order the config gives them,
 * then instantiates the main asset of the last one loaded. GetBundleList reads config.txt, takes
 * every module the Packages section enables and gathers its bundle names with their integer
 * values. OnTask loads each existing bundles/<name>.bundle from memory, clones the main asset and
 * raises onLoaded, and OnDestroy unloads every loaded bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 加载器
/// </summary>
public class EasyLauncher : MonoBehaviour
{
    string[] GetBundleList()
    {
        var folder = EasyDownload.Context.assetFolder;
        var file = folder.GetFile("config.txt");
        if (!file.Exists)
        {
            Debug.LogError("找不到config文件:" + file.path);
            // Returns null when config.txt is missing from the asset folder.
            return null;
        }
        var config = EasyConfig.Parser.ParseDoc(file);
        var packages = config.Get("Packages");
        var packageNames = new List<string>();
        packages.Foreach((pair) => {
            if (packages.GetBool(pair.Key))
            {
                packageNames.Add(pair.Key);
            }
        });

        var bundles = new List<KeyValuePair<string, int>>();
        foreach (var moduleName in packageNames)
        {
            var node = config.Get(moduleName);
            node.Foreach((bundlePair) =>
            {
                bundles.Add(new KeyValuePair<string, int>(bundlePair.Key, node.GetInt(bundlePair.Key)));
            });
        }

        var retVal = new List<string>();
        // Sorts by integer value, lowest first, then keeps each name only at its first position.
        // Example: core {ui=2, base=1} and extra {ui=0} give ui, base.
        bundles.Sort((a, b) => a.Value - b.Value);
        foreach(var item in bundles)
        {
            if (!retVal.Contains(item.Key))
            {
                retVal.Add(item.Key);
            }
        }
        return retVal.ToArray();
    }

    List<AssetBundle> assetBundles = new List<AssetBundle>();
    IEnumerator OnTask()
    {
        Debug.Log("EasyLauncher");

        assetBundles = new List<AssetBundle>();

        var folder = EasyDownload.Context.assetFolder;
        foreach (var bundlename in GetBundleList())
        {
            var file = folder.GetFile("bundles/" + bundlename + ".bundle");
            Debug.Log("LoadBundle:" + StringUtility.GetFullFilename(file.path));
            if (file.Exists)
            {
                var request = AssetBundle.CreateFromMemory(file.ReadAllBytes());
                yield return request;
                assetBundles.Add(request.assetBundle);
            }
            GC.Collect();
        }
        // The main asset comes from the last bundle loaded, which is the one with the highest
        // value among the files that exist.
        var m_mainAsset = assetBundles[assetBundles.Count - 1].mainAsset as GameObject;
        CreateUtility.Clone(m_mainAsset);
        GC.Collect();
        if (onLoaded != null)
        {
            onLoaded();
        }
    }

    void Start()
    {
        StartCoroutine(OnTask());
    }

    void OnDestroy()
    {
        if (Application.isPlaying)
        {
            foreach (var bundle in assetBundles)
            {
                if (null != bundle)
                {
                    // Unload(true) also destroys the objects loaded from the bundle.
                    bundle.Unload(true);
                }
            }
            assetBundles.Clear();
        }
    }

    /// <summary>
    /// 当主资源加载完成事件
    /// </summary>
    public static event Action onLoaded;
}
