/*
 * Looks up a serialized asset by name. The first match wins, and the result is null if nothing
 * matches or the match isn't a T.
 */
using System;
using UnityEngine;

public class AssetStaticList : MonoBehaviour {
    public UnityEngine.Object[] assets; 
    public T GetAsset<T>(string assetName) where T : UnityEngine.Object {
        foreach (var a in assets) {
            if (a.name == assetName)
                return a as T;
        }
        return null;
    }
}
