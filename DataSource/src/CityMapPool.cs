/*
 * Holds weighted CityMapLists and picks one at random by each list's weight; its distance window
 * is what normal pools are matched against.
 */
using System.Collections.Generic;
using UnityEngine;

// 地图池

public class CityMapPool : MonoBehaviour
{
    /// <summary>
    /// 生成距离
    /// </summary>
    public float startDistance;

    public CityMapList[] table;

    /// <summary>
    /// 地图消失的距离
    /// </summary>
    public float endDistance = float.MaxValue;

    /// <summary>
    /// 是否在允许当前距离的生成。
    /// </summary>
    public bool CheckDistanceField(float distance)
    {
        // Both ends are inclusive; endDistance defaults to float.MaxValue, so with no end set the
        // pool stays open.
        return startDistance <= distance && distance <= endDistance;
    }

    public CityMapList GetRandomMapList()
    {
        // PowerRandom picks by weight; an out-of-range index logs an error and falls back to the
        // first list, or to null for an empty table.
        var index = GetRandomCtrl(table).RandomIndex();
        if (0 <= index && index < table.Length)
            return table[index];

        Debug.LogError("无法产生随机地图");
        if (0 < table.Length)
            return table[0];

        return null;
    }

    /// <summary>
    /// 获取非指定ID的随机队列
    /// </summary>
    /// <param name="ignoreListId"></param>
    public CityMapList GetRandomMapList(int ignoreListId)
    {
        // Drops the list with that instance ID and picks by weight among the rest only when more
        // than one remains; with two lists only one is left, so the plain pick over the full table
        // runs and may return the ignored list.
        if (1 < table.Length)
        {
            var newList = new List<CityMapList>(table);
            newList.RemoveAll(target => target.GetInstanceID() == ignoreListId);
            if (1 < newList.Count)
            {
                // 排除TableList里无法使用的ID后
                var filtered = newList.ToArray();
                return filtered[GetRandomCtrl(filtered).RandomIndex()];
            }
        }
        // 传递参数下无法使用NoRepeat，只能继续使用裸奔模式
        return GetRandomMapList();
    }

    private PowerRandom GetRandomCtrl(CityMapList[] source)
    {
        return PowerRandom.Create(source, GetWeight);
    }

    private static float GetWeight(CityMapList list)
    {
        return list.weight;
    }
}
