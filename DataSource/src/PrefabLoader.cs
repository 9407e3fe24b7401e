/*
 * Instantiates each named prefab under this transform, from asset bundles or Resources depending
 * on mode, then sends "Do" if anything listens.
 */
using UnityEngine;
using System.Collections;

public class PrefabLoader : MonoBehaviour {
    public enum Mode {        Auto,        Resources,    }
    public Mode mode;
    public string[] assets;

    IEnumerator Start() {
        foreach (var asset in assets) {
            if (string.IsNullOrEmpty(asset))
                continue;
            if (mode == Mode.Auto) {
                // In Auto mode, entries are skipped silently while AssetBundleMngr isn't ready.
                if (AssetBundleMngr.isReady) {
                    IAssetLoader loader = AssetBundleMngr.CreateByAlias(asset);
                    yield return StartCoroutine(loader.CreateTo(transform));
                    Debug.Log("Loaded>" + asset);
                }
            } else if (mode == Mode.Resources) {
                // Synchronous, so no frame passes between Resources clones.
                CreateUtility.CloneTo(Resources.Load<GameObject>(asset), transform);
            }
        }
        gameObject.SendMessage("Do", SendMessageOptions.DontRequireReceiver);
    }
}
