/*
 * Loads asset bundles through coroutines run on a host MonoBehaviour and, when asked, instantiates
 * a prefab from the loaded bundle. The public CreateAsync and LoadAsync calls resolve an alias or
 * GUID through BundleLibrary and then start asyncLoad. asyncLoad loads the owning bundle's
 * dependencies depth-first through asyncLoadBundle and then the bundle itself. Each bundle's
 * loader object is shared through LoaderMngr. Events fire in this order: onLoaded, then, when an
 * entity is requested, onEntityPreCreate, onPrefabLoaded and onEntityCreated.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// @brief	提供异步载入资源的功能
/// @remark	1. 使用StartCorotine异步加载资源，任何表现层物体的加载都可以用此类完成
///	@remark	2.	Unity关于表现的任何内容尽可能放到协程中去执行，以提高帧率稳定性。
///	@remark	3.	协程的概念其实就是分帧执行函数内容。
///	@remark	4.	接口使用非常简单，本对象挂在任何一个活动的GameObject都可以用，
///	@remark		建议挂到全局管理器上面，便于维护。
///	@remark	5.	同类型的资源尽可能打一个AB包，提高效率。比如所有Monster打一个包，角色打一个包。
/// </summary>
public class AsyncLoader
{
    /// <summary>
    /// Host whose StartCoroutine runs every load and whose transform is the default parent.
    /// Destroying or deactivating the host's GameObject stops loads that are in progress.
    /// </summary>
    private MonoBehaviour m_self;

    public AsyncLoader(MonoBehaviour inSelf)
    {
        m_self = inSelf;
    }

    /// <summary>
    /// 当载入ＰＲＥＦＡＢ时，会回调
    /// </summary>
    public event System.Action<GameObject> onPrefabLoaded;

    /// <summary>
    /// 当创建实体时回调
    /// </summary>
    public event System.Action<GameObject> onEntityCreated;

    /// <summary>
    /// 加载ＡｓｓｅｔＢｕｎｄｌｅ时会回调
    /// </summary>
    public event System.Action<LoadBundleResult> onLoaded;

    /// <summary>
    /// 实体创建之前回调
    /// </summary>
    public event System.Action onEntityPreCreate;

    /// <summary>
    /// Raised only by the alias overload of CreateAsync when no asset matches. GUID lookups that
    /// fail just return false, and an unknown GUID inside the coroutine ends it without raising
    /// this.
    /// </summary>
    public event System.Action onFailed;

    /// <summary>
    /// The new entity is parented under the host's own transform.
    /// </summary>
    public bool CreateAsync(AssetType type, string assetAlias)
    {
        return CreateAsync(m_self.transform, type, assetAlias);
    }

    /// <summary>
    /// Returns false and raises onFailed when no asset matches the type and alias. Otherwise returns
    /// true once the load is started, before the entity exists.
    /// </summary>
    public bool CreateAsync(Transform parent, AssetType type, string assetAlias)
    {
        AssetInfo info = BundleLibrary.GetAssetInfo(type, assetAlias);
        if (null != info)
        {
            // The return value is ignored because the asset was just found in the enabled
            // manifests, which is the same table that Contains scans.
            CreateAsync(parent, info.guid);
            return true;
        }
        else
        {
            if (null != onFailed) { onFailed(); }
        }
        return false;
    }

    public bool CreateAsync(string guid)
    {
        return CreateAsync(m_self.transform, guid);
    }

    public bool CreateAsync(Transform parent, string guid)
    {
        // Only GUIDs listed in an enabled manifest start a load. The bool reports that the
        // coroutine started, not that the entity exists; the entity arrives later through
        // onEntityCreated.
        if (BundleLibrary.Contains(guid))
        {
            m_self.StartCoroutine(asyncLoad(parent, guid, true));
            return true;
        }
        return false;
    }

    public bool LoadAsync(string guid)
    {
        if (BundleLibrary.Contains(guid))
        {
            // Loads the bundle and its dependencies without instantiating anything, so no parent
            // is needed.
            m_self.StartCoroutine(asyncLoad(null, guid, false));
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlike the alias overload of CreateAsync, a missing alias here returns false without raising
    /// onFailed.
    /// </summary>
    public bool LoadAsync(AssetType type, string assetAlias)
    {
        var info = BundleLibrary.GetAssetInfo(type, assetAlias);
        if (info != null)
        {
            return LoadAsync(info.guid);
        }
        return false;
    }

    /// <summary>
    /// Uses the asset GUID as the asset name inside the bundle, clones the prefab under transform,
    /// tags the clone with AssetRefByBundleLoader carrying the GUID, and resets the clone's
    /// transform. It returns null for an empty GUID or when the bundle has no GameObject under that
    /// name, so onEntityCreated may receive null.
    /// </summary>
    private GameObject CreateEntity(Transform transform, AssetBundle bundle, string entityGUID)
    {
        if (!string.IsNullOrEmpty(entityGUID))
        {
            Debug.Log("CreateEntity:" + BundleLibrary.GetAssetInfo(entityGUID).path);
            GameObject prefab = bundle.Load(entityGUID, typeof(GameObject)) as GameObject;
            if (null != prefab)
            {
                // onPrefabLoaded receives the prefab asset itself, not the clone.
                if (null != onPrefabLoaded) { onPrefabLoaded(prefab); }
                GameObject clone = prefab.CloneTo(transform);
                clone.AddComponent<AssetRefByBundleLoader>().GUID = entityGUID;
                clone.transform.Reset();
                return clone;
            }
        }
        return null;
    }

    /// <summary>
    /// 该方法容易产生循环引用死锁，AB包载入时的依赖侦测不可跳过
    /// </summary>
    /// <param name="bundleName"></param>
    /// <param name="output"></param>
    private static void GetDependList(string bundleName, List<string> output)
    {
        BundleManifest manifest = BundleLibrary.GetBundle(bundleName);
        if (manifest != null)
        {
            foreach (var depend in manifest.dependBundles)
            {
                GetDependList(depend, output);
            }

            foreach (var depend in manifest.dependBundles)
            {
                GetDependList(depend, output);
            }
        }
        output.Add(bundleName);
    }

    /// <summary>
    /// Awaits each dependency in list order, depth-first, before loading the named bundle, so a
    /// bundle's dependencies finish before it does.
    /// </summary>
    private IEnumerator asyncLoadBundle(string bundleName)
    {
        BundleManifest bundle = BundleLibrary.GetBundle(bundleName);

        //加载依赖项
        foreach (var depend in bundle.dependBundles)
        {
            yield return m_self.StartCoroutine(asyncLoadBundle(depend));
        }

        //加载主项
        LoadBundleResult loader = LoaderMngr.GetOrCreate(bundleName);
        // Every visit adds a reference, even when the bundle is already loaded, so a bundle
        // reached through two dependency paths is counted twice.
        loader.AddRef();
        // A bundle still loading for another caller is not yet done, so Load is started again
        // here; that run waits on the same WWW request the result object already created.
        if (!loader.isDone)
        {
            yield return m_self.StartCoroutine(loader.Load());
        }
    }

    /// <summary>
    /// Resolves the enabled manifest that lists the GUID, loads it together with its dependencies,
    /// and then optionally builds the entity. An unknown GUID ends the coroutine without any event.
    /// </summary>
    private IEnumerator asyncLoad(Transform parent, string prefabGUID, bool createEntity)
    {
        //根据GUID获取Manifest
        BundleManifest manifest = BundleLibrary.GetBundleByAssetGUID(prefabGUID);
        if (manifest == null)
        {
            yield break;
        }

        yield return m_self.StartCoroutine(asyncLoadBundle(manifest.bundleName));

        //加载模型文件
        LoadBundleResult mainLoader = LoaderMngr.GetOrCreate(manifest.bundleName);
        if (null != onLoaded) { onLoaded(mainLoader); }
        if (!mainLoader.isDone)
        {
            yield return m_self.StartCoroutine(mainLoader.Load());
        }

        if (createEntity)
        {
            CreateEntityByAssetBundle(parent, prefabGUID, mainLoader);
        }
    }

    /// <summary>
    /// Raises onEntityPreCreate, builds the entity, and passes the result, which may be null, to
    /// onEntityCreated.
    /// </summary>
    private void CreateEntityByAssetBundle(Transform parent, string prefabGUID, LoadBundleResult mainLoader)
    {
        if (null != onEntityPreCreate) { onEntityPreCreate(); }
        GameObject go = CreateEntity(parent, mainLoader.bundle, prefabGUID);
        if (null != onEntityCreated)
        {
            Debug.Log("onEntityCreated():" + go);
            onEntityCreated(go);
        }
    }
}
