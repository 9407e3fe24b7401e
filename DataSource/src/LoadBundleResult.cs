/*
 * Wraps one bundle's WWW request, which starts as soon as the object is constructed, together with
 * a reference count and a done flag. Load is the coroutine callers await: it reports begin and end
 * to LoaderMngr around the wait and sets isDone only on success. AddRef and Release only adjust
 * the count; the bundle is freed separately through Unload.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LoadBundleResult
{
    [SerializeField]
    private string m_bundleName;
    /// <summary>
    /// Created in the constructor and set to null by Unload; Load and bundle both read it.
    /// </summary>
    private WWW m_www;
    [SerializeField]
    private int m_refCount = 0;
    private bool m_isDone = false;

    public LoadBundleResult(string inBundleName)
    {
        m_bundleName = inBundleName;
        m_www = new WWW(GetURL(m_bundleName));
    }

    public void AddRef()
    {
        m_refCount++;
    }

    public IEnumerator Load()
    {
        // With an empty name, Load ends without touching LoaderMngr or the request.
        if (string.IsNullOrEmpty(m_bundleName))
        {
            yield break;
        }
        Debug.Log("[Load Bundle]" + m_bundleName);
        LoaderMngr.LoadVisitBegin(m_bundleName);
        // Load can run more than once; each run waits on this same request instead of starting a
        // new download.
        yield return m_www;

        // m_www is null when Unload dropped the request while it was in flight.
        if (null != m_www && string.IsNullOrEmpty(m_www.error))
        {
            yield return m_www.assetBundle;
            // isDone is set only after a successful request. On error it stays false, so the next
            // caller runs Load again.
            m_isDone = true;
        }
        else if (null != m_www)
        {
            Debug.LogError(m_www.error);
        }
        // Reached on both success and failure, so each LoadVisitBegin above is paired with an end.
        LoaderMngr.LoadVisitEnd(m_bundleName);
    }

    public AssetBundle bundle
    {
        get { return m_www.assetBundle; }
    }

    public string bundleName
    {
        get
        {
            return m_bundleName;
        }
    }

    public void Release()
    {
        // Never drops below zero, and releasing does not unload the bundle.
        if (m_refCount > 0)
        {
            m_refCount--;
        }
    }

    public int refCount
    {
        get { return m_refCount; }
    }

    public bool isDone
    {
        get { return m_isDone; }
    }

    /// <summary>
    /// Disposes the request, aborting it if still in flight. It clears the done flag and drops the
    /// request, so later access to the bundle through this object fails.
    /// </summary>
    public void Unload(bool unloadAsset)
    {
        if (null != m_www)
        {
            // assetBundle is read only from a finished request.
            AssetBundle assetBundle = m_www.isDone ? m_www.assetBundle : null;
            m_isDone = false;
            m_www.Dispose();
            m_www = null;
            if (null != assetBundle)
            {
                //由下个层级根据需求释放资源(编辑器下因为引用计数原因导致资源自动检测机制造成假死锁问题，注意)
                assetBundle.Unload(unloadAsset);
                assetBundle = null;
            }
        }
    }

    /// <summary>
    /// Passing true also unloads objects already loaded from the bundle.
    /// </summary>
    public void Unload()
    {
        Unload(true);
    }

    private static string GetURL(string bundleName)
    {

        string url = BundleLibrary.GetRuntimeBundlePath(bundleName);
        if (!url.Contains("://"))
        {
            url = "file:///" + url;
        }
        return url;
    }
}
