/*
 * Duplicates the current children so that count copies of each exist in total, running in Awake or
 * Start per mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Replicator : MonoBehaviourEx 
{
    public enum Mode
    {
        OnAwake,
        OnStart,
    }

    public Mode mode;
    public int count = 2;
    
    void Awake()
    {
        if (mode == Mode.OnAwake)
            Replicate();
    }

    void Start()
    {
        if (mode == Mode.OnStart)
            Replicate();
    }

    void Replicate()
    {
        // Children are snapshotted first so clones added under the same parent are not copied
        // again.
        List<GameObject> list = new List<GameObject>();

        for (int i = 0; i < transform.childCount; i++)
        {
            list.Add(transform.GetChild(i).gameObject);
        }

        // Count 2 adds one extra set; count 1 or less adds none.
        for (int i = 0; i < count - 1; i++)
        {

            foreach (GameObject go in list)
            {
                var clone = CreateUtility.CloneTo(go, transform);
                clone.name = go.name;
            }

        }
    }
}
