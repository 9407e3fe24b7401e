/*
 * Loads every bundle listed in BundleLibrary one at a time, taking a reference on each through
 * LoaderMngr. It raises an event for this GameObject once all have finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BundleLoadCtrl : MonoBehaviour
{
    void Start()
    {
        StartCoroutine(taskLoad());
    }

    IEnumerator taskLoad()
    {
        foreach (string bundleName in BundleLibrary.bundleNames)
        {
            Debug.Log(bundleName);
            var result = LoaderMngr.GetOrCreate(bundleName);
            result.AddRef();
            yield return StartCoroutine(result.Load());
        }

        OnLoaded();
    }

    private void OnLoaded()
    {
        EventBase.RaiseEvent(gameObject);
    }
}
