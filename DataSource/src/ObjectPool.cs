/*
 * Recycles instances of one prefab by parking them, deactivated, as children of this object. Alloc
 * reuses the first child or clones a new one. Free parks up to 20 and destroys the rest. Start
 * prewarms fixedCacheCount clones, and with autoClear the pool is emptied on each game restart.
 */
using UnityEngine;

public class ObjectPool : MonoBehaviourEx
{
    public const int maxCountLimit = 20;

    private static ObjectPool m_main = null;
    public static ObjectPool main
    {
        get
        {
            if (null == m_main)
            {
                // Finds the first ObjectPool in the scene once and caches it.
                m_main = FindObjectOfType<ObjectPool>();
            }

            return m_main;
        }
    }

    public GameObject prefab;
    public int fixedCacheCount = 0;
    public bool autoClear = true;

    void Start()
    {
        if (autoClear)
        {
            GameEvents.OnGameRestart += Clear;
        }

        for (int i = 0; i < fixedCacheCount; i++)
        {
            Free(CreateUtility.Clone(prefab));
        }
    }

    void OnDestroy()
    {
        if (autoClear)
        {
            GameEvents.OnGameRestart -= Clear;
        }
    }

    public void Clear()
    {
        transform.Clear();
    }

    public GameObject Alloc()
    {
        if (0 < transform.childCount)
        {
            // The reused object is reset, detached to the scene root and activated before being
            // returned.
            Transform t = transform.GetChild(0);
            t.Reset();
            t.parent = null;

            var go = t.gameObject;
            go.SetActive(true);
            return go;
        }
        else
        {
            return CreateUtility.Clone(prefab);
        }
    }

    public void Free(GameObject source)
    {
        if (null != source)
        {
            // The limit counts parked children: with 20 already parked, the freed object is
            // destroyed.
            if (maxCountLimit > transform.childCount)
            {
                source.SetActive(false);
                source.transform.parent = this.transform;
            }
            else
            {
                CreateUtility.Destroy(source);
            }
        }
    }
}
