/*
 * Holds one child instance of a prefab, created or destroyed by setting loaded. The prefab comes
 * from the serialized field or, when that is empty, from an ObjectSource on the same object. In
 * play mode the instance comes from InstancePool and is reset under this transform; in the editor
 * it is cloned directly.
 */
using UnityEngine;

public class PrefabLink : MonoBehaviour
{
    public enum LoadMode
    {
        None,
        OnAwake,
    }
    
    [SerializeField, HideInInspector]
    GameObject m_instance;
    [HideInInspector, SerializeField]
    GameObject prefab;

    public LoadMode loadMode = LoadMode.OnAwake;

    void Awake()
    {
        // OnAwake creates the instance at once; None waits for other code, such as PrefabQueue, to
        // set loaded.
        if (loadMode == LoadMode.OnAwake)
        {
            loaded = true;
        }
    }

    /// <summary>
    /// Loaded means an instance reference is held; setting the current value again does nothing, so
    /// repeated loads never stack instances.
    /// </summary>
    public bool loaded
    {
        get
        {
            return m_instance != null;
        }
        set
        {
            if (loaded != value)
            {
                if (value)
                {
                    Load();
                }
                else
                {
                    // Unload.
                    CreateUtility.Destroy(m_instance);
                    m_instance = null;
                }
            }
        }
    }

    GameObject prefabSource
    {
        get
        {
            if (null == prefab)
            {
                ObjectSource source = GetComponent<ObjectSource>();
                if(source)
                {
                    return source.Get() as GameObject;
                }
            }
            return prefab;
        }
    }

    void Load()
    {
        GameObject go = prefabSource;

        if (null != go)
        {
            if (Application.isPlaying)
            {
                GameObject goIns = InstancePool.Pop(go);
                goIns.transform.parent = transform;
                goIns.transform.Reset();
                m_instance = goIns;
            }
            else
            {
                m_instance = CreateUtility.CloneTo(go, this.transform);
                m_instance.name = go.name;
            }
        }
    }


    public GameObject instance
    {
        get
        {
            return m_instance;
        }
    }
}
