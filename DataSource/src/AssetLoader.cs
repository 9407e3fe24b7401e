/*
 * Instantiates the asset named by alias under this transform, using a loader from AssetBundleMngr.
 */
using UnityEngine;
using System.Collections;

public class AssetLoader : MonoBehaviour
{
    public string alias;

    IEnumerator Start()
    {
        IAssetLoader loader = AssetBundleMngr.CreateByAlias(alias);
        yield return StartCoroutine(loader.CreateTo(transform));
    }
}
