/*
 * Loads a scene from StreamingAssets asset bundles. It reads the scene's .txt index for shared
 * bundle GUIDs, downloads each of those, then the scene bundle, and loads the scene additively.
 * Afterward all bundles are unloaded with their loaded objects kept, and onLoaded receives the
 * root object named after the scene. Only one load runs at a time, tracked in a static name; a
 * launcher started meanwhile logs an error and destroys itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ab场景加载器。
/// 先尝试加载依赖资源，再加载场景包自身。
/// </summary>
public class SceneLauncher : MonoBehaviour
{
    #region Static Members
    /// <summary>
    /// Empty when idle; cleared on both failure and success so later loads can start.
    /// </summary>
    static string m_currentLoadSceneName = string.Empty;

    static class Util
    {
        public static string GetSharedAssetURL(string guid)
        {
            var fullPath = Application.streamingAssetsPath + "/shared/" + guid + ".unity3d";
            return ToURL(fullPath);
        }

        public static string GetSceneURL(string sceneName)
        {
            var fullPath = Application.streamingAssetsPath + "/scene/" + sceneName + ".unity3d";
            return ToURL(fullPath);
        }

        public static string GetSceneIndexURL(string sceneName)
        {
            var fullPath = Application.streamingAssetsPath + "/scene/" + sceneName + ".txt";
            return ToURL(fullPath);
        }

        private static string ToURL(string path)
        {
            if (!path.Contains("://"))
            {
                return "file://" + path;
            }

            return path;
        }
    }

    /// <summary>
    /// Creates a throwaway GameObject carrying the launcher; the work starts in its Start on a
    /// later frame.
    /// </summary>
    public static void Load(string sceneBundleName, Action<GameObject> callback = null)
    {
        var go = new GameObject();
        go.name = "SceneLauncher:" + sceneBundleName;
        var loader = go.AddComponent<SceneLauncher>();
        loader.sceneName = sceneBundleName;
        loader.onLoaded += callback;
    }
    #endregion

    public string sceneName;
    public event Action<GameObject> onLoaded;

    void Start()
    {
        if (!string.IsNullOrEmpty(m_currentLoadSceneName))
        {
            Debug.LogError(string.Format("场景\"{0}\"正在加载中，不能再次加载\"{1}\"场景。", m_currentLoadSceneName, sceneName));
            GameObject.Destroy(this.gameObject);
            return;
        }

        m_currentLoadSceneName = sceneName;

        StartCoroutine(loadTask(sceneName));
    }

    IEnumerator loadTask(string sceneName)
    {
        List<string> dependGuids = new List<string>();

        using (var www = new WWW(Util.GetSceneIndexURL(sceneName)))
        {
            yield return www;

            var lines = www.text.Split('\n');
            foreach (var line in lines)
            {
                if (string.IsNullOrEmpty(line.Trim()))
                {
                    continue;
                }

                // The GUID is the text before the line's first ';', so "abc;x" gives "abc".
                int lineStart = line.IndexOf(';');
                string guid = line.Substring(0, lineStart);

                if (string.IsNullOrEmpty(guid))
                    continue;

                dependGuids.Add(guid);
            }
        }

        // Shared bundles stay loaded until the scene finishes loading and are unloaded only then.
        List<AssetBundle> bundles = new List<AssetBundle>();
        foreach (var guid in dependGuids)
        {
            string url = Util.GetSharedAssetURL(guid);
            using (var www = new WWW(url))
            {
                yield return www;
                bundles.Add(www.assetBundle);
            }
        }

        AssetBundle sceneBundle = null;
        using (var www = new WWW(Util.GetSceneURL(sceneName)))
        {
            yield return www;
            sceneBundle = www.assetBundle;
            // On failure the shared bundles already loaded are unloaded, the busy name is cleared
            // and the launcher is destroyed without calling onLoaded.
            if (sceneBundle == null)
            {
                Debug.LogError(string.Format("Scene bundle \"{0}\" could not be loaded: {1}", sceneName, www.error));
                foreach (var b in bundles)
                {
                    if (b != null)
                        b.Unload(false);
                }
                bundles.Clear();
                m_currentLoadSceneName = string.Empty;
                GameObject.Destroy(this.gameObject);
                yield break;
            }
            UnityEngine.Object prefab = sceneBundle.mainAsset;
            if (null != prefab)
            {
                prefab = null;
            }
        }

        // Additive loading keeps the objects already in the scene; the name must match a scene the
        // bundle provides.
        var async = Application.LoadLevelAdditiveAsync(sceneName);
        yield return async;

        foreach (var b in bundles)
        {
            if (b != null)
                b.Unload(false);
        }
        sceneBundle.Unload(false);
        bundles.Clear();
        m_currentLoadSceneName = string.Empty;
        if (onLoaded != null)
        {
            // Gets the root object whose name equals the scene name, or null if there is none. The
            // callback is cleared so it fires only once.
            onLoaded(GameObject.Find("/" + sceneName));
            onLoaded = null;
        }

        GameObject.Destroy(this.gameObject);
    }
}
