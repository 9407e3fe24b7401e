/*
 * When the gate starts, it picks a random enabled level other than the current one and loads that
 * level's caption prefab under m_captionParent. On Do it jumps to that level. When no level
 * qualifies, the caption parent and the jump target are destroyed. FilterValidLevelNames keeps
 * only names that parse to Level01–Level04 and whose asset group AssetConfig enables, then drops
 * the current level.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 门表现控器
/// </summary>
public class Gate : MonoBehaviour
{
    [SerializeField]
    private Transform m_captionParent;

    [SerializeField]
    private Transform m_gateTarget;

    private string m_currentLevelName;

    private void Start()
    {
        // Both references are needed; otherwise the gate keeps no level and only logs its path.
        if (null != m_captionParent && null != m_gateTarget)
        {
            // 开启随机效果
            m_currentLevelName = GetRandomValidLevel();

            // An empty result means no other enabled level exists.
            if (string.IsNullOrEmpty(m_currentLevelName))
            {
                CreateUtility.Destroy(m_captionParent.gameObject);

                // 跳转点目标也销毁
                if (null != m_gateTarget)
                {
                    CreateUtility.Destroy(m_gateTarget.gameObject);
                }
            }
            else
            {
                ReloadCaption(m_captionParent, m_currentLevelName);
            }
        }
        else
        {
            Debug.Log(transform.GetHierarchyPath() + "注意，缺少数据！(Gate组件)");
        }
    }

    /// <summary>
    /// Enum.Parse throws on an empty or unknown name; the catch logs the exception and tells an
    /// empty name apart from a bad one.
    /// </summary>
    private void Do()
    {
        try
        {
            LevelMngr.GotoNextLevel((LevelID)Enum.Parse(typeof(LevelID), m_currentLevelName));
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.ToString());
            if(string.IsNullOrEmpty(m_currentLevelName))
            {
                Debug.LogError("找不到可去的路");
            }
            else
            {
                Debug.LogError("m_currentLevelName="+m_currentLevelName.ToString());
            }
        }
    }

    private static GameObject GetCaptionPrefab(string levelName)
    {
        return AssetMngr.GetLevelCaption(levelName);
    }

    /// <summary>
    /// 过滤有效的的关卡名字
    /// </summary>
    /// <param name="levelNames">需要过滤的目标字符串。</param>
    /// <param name="currentLevelName">当前关卡名。</param>
    public static string[] FilterValidLevelNames(string[] levelNames, string currentLevelName)
    {
        var ret = new List<string>(levelNames);

        // Load runs before data is read, so the group flags are current.
        SingleBehaviour<AssetConfig>.main.Load();
        AssetConfigData configData = SingleBehaviour<AssetConfig>.main.data;

        if (configData != null)
        {
            // Returning true removes the name: names that fail to parse, LevelIDs outside
            // Level01–Level04, and levels whose group is disabled.
            ret.RemoveAll(delegate(string levelName)
            {
                try
                {
                    var key = (LevelID)Enum.Parse(typeof(LevelID), levelName);
                    switch (key)
                    {
                        case LevelID.Level01:
                            return !configData.GetGroupEnable(AssetGroup.Level01);
                        case LevelID.Level02:
                            return !configData.GetGroupEnable(AssetGroup.Level02);
                        case LevelID.Level03:
                            return !configData.GetGroupEnable(AssetGroup.Level03);
                        case LevelID.Level04:
                            return !configData.GetGroupEnable(AssetGroup.Level04);
                    }
                }
                catch (Exception)
                {
                }
                return true;
            });
        }
        else
        {
            // Without config data, no level counts as valid.
            ret.Clear();
        }

        // 清除当前关卡
        ret.RemoveAll(levelName => levelName == currentLevelName);

        // Example: ["Level01","Level02","Foo"] with current "Level02" and group 1 enabled ends as
        // ["Level01"].
        return ret.ToArray();
    }

    private static string GetRandomValidLevel()
    {
        var validLevelNames = FilterValidLevelNames(LevelMngr.GetValidLevelNames(), SingleBehaviour<LevelMngr>.main.currentLevelName);
        if (0 < validLevelNames.Length)
        {
            // The int Random.Range excludes the max, so every index is in range.
            int randomID = UnityEngine.Random.Range(0, validLevelNames.Length);
            return validLevelNames[randomID];
        }
        return string.Empty;
    }

    private void ReloadCaption(Transform parent, string levelName)
    {
        // Old captions are removed before the new one loads.
        parent.Clear();
        string assetName = "Caption" + levelName;
        // Without a "Caption"+levelName prefab in the bundle, the parent stays empty.
        if (BundleLibrary.ContainsAsset(AssetType.Prefab, assetName))
        {
            AsyncLoader asyncLoader = new AsyncLoader(this);
            asyncLoader.onEntityCreated += delegate(GameObject obj)
            {
                // The created caption is renamed to the level name.
                obj.name = levelName;
            };
            asyncLoader.CreateAsync(parent, AssetType.Prefab, assetName);
        }
    }

    private void OnDrawGizmos()
    {
        if (null != m_captionParent)
        {
            Gizmos.color = Color.green;
            // Editor marker of radius 2 at the caption spot.
            Gizmos.DrawWireSphere(m_captionParent.position, 2);
        }
    }
}
