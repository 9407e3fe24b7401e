/*
 * Spreads PrefabLink loading over time: Add queues links, and a coroutine loads one per interval.
 * When more than 300 are waiting, the excess is loaded at once in the same step. The queue object
 * is created on the first Add if no instance has started yet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PrefabQueue : MonoBehaviour
{
    private const int MaxQueueLength = 300;

    public bool debugAdd = false;
    public float interval = 0.005f;  // 由于编辑器bug，间隔必须大于0.0025

    public List<PrefabLink> m_queue = new List<PrefabLink>();

    static PrefabQueue m_main = null;

    public static void Add(PrefabLink prefabLink)
    {
        if (null == m_main)
        {
            m_main = new GameObject().AddComponent<PrefabQueue>();
            m_main.name = "<Prefab Queue>";
        }

        m_main.m_queue.Add(prefabLink);
    }

    void Update()
    {
        if (debugAdd)
        {
            debugAdd = !debugAdd;

            // Null entries are accepted; Pop skips them with a warning.
            Add(null);
        }
    }

    void Start()
    {
        if (null == m_main)
        {
            m_main = this;
        }

        StartCoroutine(load());
    }

    void Pop()
    {
        if (0 < m_queue.Count)
        {
            PrefabLink pl = m_queue[0];
            m_queue.RemoveAt(0);

            if (null != pl)
            {
                pl.loaded = true;
            }
            else
            {
                Debug.LogWarning("pl is null!");
            }
        }
    }

    IEnumerator load()
    {
        while (true)
        {
            Pop();
            PopOverflow();
            yield return new WaitForSeconds(interval);
        }
    }

    /// <summary>
    /// For example, with 305 left after the regular pop, five more load immediately, bringing the
    /// queue back to 300.
    /// </summary>
    void PopOverflow()
    {
        while(m_queue.Count > MaxQueueLength)
        {
            Pop();
        }
    }
}
