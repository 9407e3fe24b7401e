/*
 * Routes allocation by prefab to one ObjectPool per prefab, created on first use under a shared
 * "Object Pools" object. That object is itself created when none exists. The extension methods let
 * code call prefab.Allow() and prefab.Free(instance) directly.
 */
using UnityEngine;
using System.Collections.Generic;

public static class GameObjectExtendObjectPool
{
    public static GameObject Allow(this GameObject prefab)
    {
        return ObjectPoolMngr.main.Alloc(prefab);
    }

    public static void Free(this GameObject prefab, GameObject ins)
    {
        ObjectPoolMngr.main.Free(prefab, ins);
    }
}

public class ObjectPoolMngr : MonoBehaviour
{
    private static ObjectPoolMngr m_main;

    public static ObjectPoolMngr main
    {
        get
        {
            if (null == m_main)
            {
                m_main = FindObjectOfType<ObjectPoolMngr>();
                if (null == m_main)
                {
                    m_main = new GameObject().AddComponent<ObjectPoolMngr>();
                    m_main.name = "Object Pools";
                }
            }

            return m_main;
        }
    }

    public List<ObjectPool> pools = new List<ObjectPool>();

    public GameObject Alloc(GameObject prefab)
    {
        return GetPool(prefab).Alloc();
    }

    ObjectPool GetPool(GameObject prefab)
    {
        for (int i = 0; i < pools.Count; i++)
        {
            // Matching uses instance IDs, so different prefab assets never share a pool, even with
            // equal names.
            if (pools[i].prefab.GetInstanceID() == prefab.GetInstanceID())
            {
                return pools[i];
            }
        }

        // The new pool gets its prefab right after AddComponent. Its Start, which prewarms and
        // hooks restart clearing, runs later.
        var pool = new GameObject().AddComponent<ObjectPool>();
        pool.transform.parent = this.transform;
        pool.prefab = prefab;
        pool.name = prefab.name;
        pools.Add(pool);
        return pool;
    }

    public void Free(GameObject prefab, GameObject ins)
    {
        GetPool(prefab).Free(ins);
    }
}
