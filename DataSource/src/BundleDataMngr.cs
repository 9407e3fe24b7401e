/*
 * On Start, loads the "BM.data" asset bundle, parses its "BundleData" text as a JSON list of
 * BundleData, and builds an alias-to-path map from it. It then sends "Do" if anything listens.
 * Lookups by alias, asset path or bundle name search these lists linearly, and bundles is filled
 * only once Start completes.
 */
using LitJson;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using EasyAssets;

public class BundleDataMngr : SingleBehaviour<BundleDataMngr> {
    [Serializable]
    public class AliasToPathMap {
        [Serializable]
        public class Pair {
            public string alias;
            public string path;
        }
        [SerializeField]
        List<Pair> m_aliasToPath = new List<Pair>();

        /// <summary>
        /// For each GUID a bundle maps to an alias, the asset path sits at the same index in
        /// includs as the GUID in includeGUIDs. GUIDs missing from includeGUIDs are skipped, and
        /// the first bundle to claim an alias keeps it.
        /// </summary>
        public AliasToPathMap(List<BundleData> bundles) {
            foreach (var data in bundles) {
                foreach (var pair in data.guidToAlias) {
                    string guid = pair.Key;
                    string alias = pair.Value;
                    int index = data.includeGUIDs.FindIndex(guid_ => guid_ == guid);
                    if (0 <= index && index < data.includs.Count) {
                        var assetPath = data.includs[index];

                        //asset path
                        if (0 <= index && !Contains(alias)) {
                            var newPair = new Pair();
                            newPair.alias = pair.Value;
                            newPair.path = assetPath;
                            m_aliasToPath.Add(newPair);
                        }
                    }
                }
            }
        }
        public string GetAssetPathByAlias(string assetAlias) {
            foreach (var kvPair in m_aliasToPath) {
                if (kvPair.alias == assetAlias)
                    return kvPair.path;
            }
            // An unknown alias yields an empty string, not null.
            return string.Empty;
        }
        public bool Contains(string assetAlias) {
            foreach (var kvPair in m_aliasToPath) {
                if (kvPair.alias == assetAlias)
                    return true;
            }
            return false;
        }
    }
    public List<BundleData> bundles;
    AliasToPathMap map { get { return m_map; } }
    [SerializeField] AliasToPathMap m_map;
    
    IEnumerator Start() {
        string assetBundleURL = AssetBundleMngr.GetAssetBundleURL("BM.data");
        Debug.Log("Load:BundleData>" + assetBundleURL);
        using (WWW www = new WWW(assetBundleURL)) {
            yield return www;
            // On a load error the map is never built and "Do" is not sent.
            if (!string.IsNullOrEmpty(www.error)) {
                Debug.LogError(www.error);
                yield break;
            }
            var bundleData = www.assetBundle.Load("BundleData", typeof(TextAsset)) as TextAsset;
            bundles = JsonMapper.ToObject<List<BundleData>>(bundleData.text);
            // Unloading with true frees the bundle and its loaded objects. The JSON text was
            // already parsed into bundles.
            www.assetBundle.Unload(true);

        }
        m_map = new AliasToPathMap(bundles);
        gameObject.SendMessage("Do", SendMessageOptions.DontRequireReceiver);
    }
    

    public bool ContainsAlias(string assetAlias) {
        return map.Contains(assetAlias);
    }
    public string AssetAliasToAssetPath(string assetAlias) {
        return map.GetAssetPathByAlias(assetAlias);
    }
    public BundleData FindByAssetPath(string assetPath) {
        // Returns the first bundle whose includs holds the exact path, or null when none does.
        return bundles.Find(data => data.includs.Contains(assetPath));
    }
    public BundleData Find(string bundleName) {
        return bundles.Find(data => data.name == bundleName);
    }

}
