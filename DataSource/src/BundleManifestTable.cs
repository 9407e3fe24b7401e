/*
 * Keeps bundle manifests keyed by bundle name and expands a set of wanted bundles into the full
 * list of bundles they need. Load parses each file through BundleManifestSerializer.
 * CreateByDepends then walks dependBundles depth first, skips ignored names, and appends the walk
 * from the bundle named "manager" last. A shared list of the names now being visited stops cycles.
 */
using EasyAssets;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class BundleManifestTable
{
    private Dictionary<string, BundleManifest> m_table = new Dictionary<string, BundleManifest>();
    public BundleManifestTable()
    { }

    public void Load(LocalFile[] paths)
    {
        foreach (var each in paths)
        {
            BundleManifest manifest = new BundleManifest();
            var ser = new BundleManifestSerializer(manifest);
            ser.ReadFromText(each.ReadAllText());
            // Dictionary.Add throws if two manifest files declare the same bundleName.
            m_table.Add(manifest.bundleName, manifest);
        }
    }

    public bool HasBundle(string bundleName)
    {
        return m_table.ContainsKey(bundleName);
    }

    public BundleManifest GetBundle(string bundleName)
    {
        if (m_table.ContainsKey(bundleName))
        {
            return m_table[bundleName];
        }
        return null;
    }



    /// <summary>
    /// Output is depth first, with each parent before its dependencies, and the first visit wins;
    /// needing A, where A depends on B and C, gives A, B, C, then manager and its dependencies.
    /// </summary>
    public List<string> CreateByDepends(List<string> needBundles, List<string> ignoreBundles)
    {
        List<string> outputBundles = new List<string>();
        foreach (var needBundle in needBundles)
        {
            SearchDepends(needBundle, outputBundles, ignoreBundles, true);
        }
        SearchDepends("manager", outputBundles, ignoreBundles, true);
        return outputBundles;
    }

    /// <summary>
    /// Holds the names on the current recursion path. Each call pushes its name and pops it on
    /// exit, so the list is empty again between top-level searches.
    /// </summary>
    List<string> m_defenceStackOverflow = new List<string>();
    private void SearchDepends(string bundleName, List<string> output, List<string> ignoreBundleNames, bool includeSelf)
    {
        Debug.Log(bundleName);
        // A name already on the path means a cycle, so this branch is logged with the chain and
        // dropped instead of recursing forever.
        if (m_defenceStackOverflow.Contains(bundleName))
        {
            Debug.LogError("发现循环引用!");
            foreach (var each in m_defenceStackOverflow)
            {
                Debug.LogError(each);
            }
            return;

        }
        if (ignoreBundleNames.Contains(bundleName))
        {
            return;
        }
        m_defenceStackOverflow.Add(bundleName);
        var manifest = GetBundle(bundleName);
        Debug.Log(bundleName);
        // Names with no loaded manifest are neither output nor expanded.
        if (manifest != null)
        {
            if (includeSelf)
                if (!output.Contains(bundleName))
                {
                    output.Add(bundleName);
                }
            foreach (var dependName in manifest.dependBundles)
            {
                SearchDepends(dependName, output, ignoreBundleNames, true);
            }
        }
        m_defenceStackOverflow.RemoveAt(m_defenceStackOverflow.Count - 1);
    }

    public void Foreach(Action<BundleManifest> func)
    {
        foreach (var each in m_table)
        {
            func(each.Value);
        }
    }
}
