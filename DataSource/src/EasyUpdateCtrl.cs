/*
 * Updates a list of modules one after another. Start reads the Modules section of the file named
 * by updateConfig from LocalIO.assets and keeps the keys whose value parses as true. OnTask then
 * adds an EasyUpdateModule on a child GameObject for each name, polls it every frame until it is
 * done, and stops at the first one reporting an error. The status properties forward to the module
 * currently running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyAssets;
using System;

public class EasyUpdateCtrl : MonoBehaviour, IAsyncResult, IDownloadResult
{
    public string[] modules;
    public string updateConfig = "update.txt";

    string[] LoadModulesConfig()
    {
        var doc = EasyConfig.Parser.ParseDoc(LocalIO.assets.GetFile(updateConfig));
        var section = doc["Modules"];
        var retVal = new List<string>();
        section.Foreach((pair) =>
        {
            // bool.Parse accepts only true or false, ignoring case, and throws on any other value.
            if (bool.Parse(pair.Value))
            {
                retVal.Add(pair.Key);
            }
        });
        return retVal.ToArray();
    }

    void Start()
    {
        modules = LoadModulesConfig();
        currentModule = null;
        isDone = false;
        success = false;
        this.StartCoroutine(OnTask());
    }

    public string debugModule = string.Empty;
    public EasyUpdateModule currentModule { get; private set; }
    IEnumerator OnTask()
    {
        foreach (var moduleName in modules)
        {
            var go = new GameObject();
            go.transform.parent = transform;

            currentModule = go.AddComponent<EasyUpdateModule>();
            currentModule.moduleName = moduleName;
            debugModule = currentModule.moduleName;
            go.name = "Download:" + moduleName;

            // The module's own Start begins its download; this loop only waits, one frame at a
            // time.
            while (!currentModule.isDone)
            {
                yield return new WaitForEndOfFrame();
            }
            // On error the child GameObject is left in place, so currentModule and its error stay
            // readable.
            if (!string.IsNullOrEmpty(currentModule.error))
            {
                isDone = true;
                success = false;
                yield break;
            }
            // A successful module's object is destroyed before the next one is created.
            CreateUtility.Destroy(go);
        }
        isDone = true;
        success = true;
    }

    #region IAsyncResult

    public string message
    {
        get
        {
            if (null != currentModule)
            {
                return currentModule.message;
            }
            return string.Empty;
        }
    }

    public float progress
    {
        get
        {
            if (null != currentModule)
            {
                return currentModule.progress;
            }
            return 0;
        }
    }

    public int totalSize
    {
        get
        {
            if (null != currentModule)
            {
                return currentModule.totalSize;
            }
            return 0;
        }
    }

    public int completedSize
    {
        get
        {
            if (null != currentModule)
            {
                return currentModule.completedSize;
            }
            return 0;
        }
    }

    public bool isDone { get; private set; }

    public string error {
        get
        {
            if (null != currentModule)
            {
                return currentModule.error;
            }
            return string.Empty;
        }
    }

    public bool success { get; private set; }

    #endregion

    public float debugProgress = 0;
    public bool debugDone = false;
    /// <summary>
    /// Copies isDone and progress into public fields every frame so they can be watched in the
    /// Inspector.
    /// </summary>
    private void Update()
    {
        debugDone = isDone;
        debugProgress = progress;
    }
}
