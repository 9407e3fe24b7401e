using EasyAssets;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace EasyAssets
{
    public class AssetLink : MonoBehaviour
    {
        private List<AssetBundle> bundles = new List<AssetBundle>();
        public string assetName;

#if UNITY_ANDROID && UNITY_EDITOR
        private bool uncompressed = true;
#else
    private bool uncompressed = false;
#endif
        private void Awake ()
        {
            LocalFile file = LocalIO.loadBundles.GetFile (assetName + ".txt");
            LocalFile bundlefile = LocalIO.loadBundles.GetFile (assetName + ".bundle");
            Debug.Log (file.path);
            BundleListFile bundleList = new BundleListFile ();
            bundleList.Read (file);
            if (uncompressed)
            {
                Load (bundlefile, bundleList);
            }
            else {
                StartCoroutine (Task (bundlefile, bundleList));
            }
        }

        private void Load (LocalFile bundleFile, BundleListFile bundleList)
        {
            foreach (var eachBundleName in bundleList.list)
            {
                LocalFile eachLocalFile = LocalIO.loadBundles.GetFile (eachBundleName + ".bundle");
                bundles.Add (AssetBundle.CreateFromFile (eachLocalFile.path));
            }
            Debug.Log (bundleFile.path);
            bundles.Add (AssetBundle.CreateFromFile (bundleFile.path));
            OnCreate (bundles[bundles.Count - 1].mainAsset as GameObject);
            FreeAllBundle ();
        }

        private void FreeAllBundle ()
        {
            while (bundles.Count > 0)
            {
                bundles[bundles.Count - 1].Unload (false);
                bundles.RemoveAt (bundles.Count - 1);
            }
        }

        IEnumerator Task (LocalFile bundleFile, BundleListFile bundleList)
        {
            List<WWW> wwwList = new List<WWW> ();
            foreach (var eachBundleName in bundleList.list)
            {
                LocalFile eachLocalFile = LocalIO.loadBundles.GetFile (eachBundleName + ".bundle");
                if (eachLocalFile.Exists)
                {
                    WWW www = new WWW ("file:///" + eachLocalFile.path);
                    Debug.Log ("Load:" + eachLocalFile.path);
                    wwwList.Add (www);
                    yield return www;
                    if (!string.IsNullOrEmpty (www.error))
                    {
                        Debug.Log (www.error);
                    }
                    bundles.Add (www.assetBundle);
                }
            }
            Debug.Log (bundleFile.path);
            {
                WWW www = new WWW ("file:///" + bundleFile.path);
                wwwList.Add (www);
                yield return www;
                bundles.Add (www.assetBundle);
            }
            OnCreate (bundles[bundles.Count - 1].mainAsset as GameObject);
            FreeAllBundle ();
            foreach (var www in wwwList)
            {
                www.Dispose ();
            }
        }

        private void OnCreate (GameObject prefab)
        {
            Link.Create (transform, prefab);
        }
    }
}
