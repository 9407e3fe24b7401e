/*
 * Keeps one LoadBundleResult per bundle name and unloads, every frame, those whose refCount reads
 * zero. GetOrCreate returns the shared result for a name. ReleaseBundle releases a bundle after
 * first releasing, depth first, the bundles BundleLibrary lists as its dependencies. A newly
 * created result survives the next Update only if its count is above zero by then.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoaderMngr : SingleBehaviour<LoaderMngr>
{
    public bool debugCleanAll = false;
    /// <summary>
    /// Names of bundles being loaded; Remove drops only the first matching entry, so repeated
    /// begins for one name need as many ends.
    /// </summary>
    public List<string> loadingVisit = new List<string>();

    public List<LoadBundleResult> m_bundles = new List<LoadBundleResult>();

    public void Clear(bool freeAsset)
    {
        foreach (var bundle in m_bundles)
        {
            bundle.Unload(freeAsset);
        }

        m_bundles.Clear();
    }

    public void Clear()
    {
        Clear(false);
    }

    public static void LoadVisitBegin(string bundleName)
    {
        main.loadingVisit.Add(bundleName);

    }

    public static void LoadVisitEnd(string bundleName)
    {
        main.loadingVisit.Remove(bundleName);
    }

    LoadBundleResult Find(string bundleName)
    {
        // Searches the singleton's list, whichever instance calls it.
        for (int i = 0; i < main.m_bundles.Count; i++)
        {
            if (main.m_bundles[i].bundleName == bundleName)
            {
                return main.m_bundles[i];
            }
        }

        return null;
    }

    public static LoadBundleResult GetOrCreate(string bundleName)
    {
        var result = main.Find(bundleName);
        if (result == null)
        {
            result = new LoadBundleResult(bundleName);
            main.m_bundles.Add(result);
        }

        return result;
    }

    /// <summary>
    /// Maps an asset GUID to its owning bundle through BundleLibrary, then releases that bundle.
    /// </summary>
    public static void Release(string guid)
    {
        BundleManifest bundlemainifst = BundleLibrary.GetBundleByAssetGUID(guid);
        Debug.Log("LoaderMngr>>>>>>>>>>>>>>>>>Release:" + bundlemainifst.bundleName);
        ReleaseBundle(bundlemainifst.bundleName);
    }

    public static void ReleaseBundle(string bundleName)
    {
        if (null == main)
        {
            return;
        }

        var assetBundleInfo = BundleLibrary.GetBundle(bundleName);
        if (assetBundleInfo != null)
        {
            var loadResult = main.Find(bundleName);
            if (loadResult != null)
            {
                // Dependencies are released before the bundle itself; a bundle not tracked here is
                // skipped together with its dependencies.
                for (int i = 0; i < assetBundleInfo.dependBundles.Count; i++)
                {
                    ReleaseBundle(assetBundleInfo.dependBundles[i]);
                }

                loadResult.Release();
            }
        }
    }

    public void Update()
    {
        if (debugCleanAll)
        {
            debugCleanAll = !debugCleanAll;

            Clear();
        }

        LogicReleaseUnrefBundle();
    }

    private void LogicReleaseUnrefBundle()
    {
        // Collected first, because removing from m_bundles while enumerating it would throw.
        List<LoadBundleResult> tobeReleased = new List<LoadBundleResult>();

        foreach (var bundle in m_bundles)
        {
            if (bundle.refCount == 0)
            {
                tobeReleased.Add(bundle);
            }
        }

        foreach (var bundle in tobeReleased)
        {
            m_bundles.Remove(bundle);
            bundle.Unload();
        }
    }

}
