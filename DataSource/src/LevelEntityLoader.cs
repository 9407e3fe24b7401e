/*
 * Replaces the current level object with one loaded from an asset bundle, using a coroutine run on
 * the LevelMngr. Load shows the loading view and starts the coroutine. During the load Cat is
 * disabled and the player ignores walls. After a three-second wait, the level named by the latest
 * id is instantiated under the manager. The old level is then destroyed and memory reclaimed, and
 * onLoaded receives the new instance.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class LevelEntityLoader
{
    LevelMngr m_mngr;
    bool m_loading = false;
    string m_levelId = string.Empty;

    public LevelEntityLoader(LevelMngr levelMngr)
    {
        m_mngr = levelMngr;
    }

    public void Reset()
    {

    }

    public string levelId
    {
        get { return m_levelId; }
    }

    public event System.Action<GameObject> onLoaded;

    /// <summary>
    /// While a load is in progress no second one starts; the running load fetches the latest id
    /// if it is asked for before its wait ends.
    /// </summary>
    public void Load(string inLevelId)
    {
        m_levelId = inLevelId;
        if (m_loading == false)
        {
            m_loading = true;
            UIViewCtrl.topLayer.Show(UIViewId.UILevelLoading);

            m_mngr.StartCoroutine(taskReloadLevel());
        }
    }

    public bool isDone
    {
        // True once OnLoaded has run for the latest load, and before any load starts.
        get { return m_loading == false; }
    }

    void OnChangeLevelBegin()
    {
        Cat.main.enabled = false;
        Player.main.ignoreWall = true;
    }

    void OnChangeLevelEnd()
    {
        Cat.main.enabled = true;
        Player.main.ignoreWall = false;
    }

    System.Collections.IEnumerator taskReloadLevel()
    {
        OnChangeLevelBegin();

        // Taken before the new level exists, so only the previous one is destroyed afterwards; it
        // is null when no level is loaded.
        GameObject origionLevelObj = (m_mngr.currentLevel ? m_mngr.currentLevel.gameObject : null);

        yield return new WaitForSeconds(3);
        Debug.Log("[LoadAsset]" + m_levelId);

        IAssetLoader loader = AssetBundleMngr.CreateByAlias(m_levelId.ToString());
        yield return AssetBundleMngr.main.StartCoroutine(loader.CreateTo(m_mngr.transform));
        var ins = loader.instance;
        
        // The old level is removed only after the new one is created, and then unused bundles and
        // assets are released and a collection is forced.
        if (null != origionLevelObj)
        {
            CreateUtility.Destroy(origionLevelObj);
            origionLevelObj = null;
            AssetBundleMngr.main.Collect();
            Resources.UnloadUnusedAssets();
            System.GC.Collect();
        }
        
        OnLoaded(ins);

        OnChangeLevelEnd();
    }

    void ReleaseOrigionLevel()
    {
        ExtendTransformClear.Clear(m_mngr.transform);
    }

    void OnLoaded(GameObject ins)
    {
        // Clearing the flag before notifying lets an onLoaded handler start another Load. The
        // loading view is hidden only if it is still the top view.
        m_loading = false;
        if (UIViewCtrl.topLayer.viewId == UIViewId.UILevelLoading)
        {
            UIViewCtrl.topLayer.Show(UIViewId.None);
        }

        if (onLoaded != null)
            onLoaded(ins);
    }
}
