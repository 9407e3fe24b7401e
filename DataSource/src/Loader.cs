/*
 * Downloads one asset bundle from StreamingAssets and hands it to OnLoaded listeners. It
 * instantiates the bundle's main asset under this object, passes the instance to OnCreated, then
 * removes the component. Loading starts in Start, so assetPath and the handlers must be set before
 * that.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ab资源加载器。load完成后会释放自身www。
/// </summary>
public class Loader : MonoBehaviour
{
    public string assetPath;

    public event Action<GameObject> OnCreated;
    public event Action<AssetBundle> OnLoaded;

	void Start () 
    {
        StartCoroutine(load());
	}

    IEnumerator load()
    {
        using (var www = new WWW(realPath))
        {
            yield return www;

            if (OnLoaded != null)
            {
                OnLoaded(www.assetBundle);
            }

            Create(www.assetBundle.mainAsset);

            // 加载结束，自动销毁
            // https://forum.unity3d.com/threads/is-www-supposed-to-call-dispose.358723/
            GameObject.Destroy(this);
        }
    }

    string realPath
    {
        get
        {
            var fullPath = Application.streamingAssetsPath + "/" + assetPath + ".unity3d";
            if (!fullPath.Contains("://"))
            {
                return "file://" + fullPath;
            }

            return fullPath;
        }
    }

    void Create(UnityEngine.Object prefab)
    {
        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        go.transform.parent = transform;
        go.transform.Reset();

        if (OnCreated != null)
        {
            OnCreated(go);
        }
    }
}
