/*
 * Holds the street pools one map draws from: a start pool, a resume pool, normal pools, and one
 * special and one rare pool.
 */
using UnityEngine;

public class CityMap : MonoBehaviour
{
    public CityMapPool start;

    public CityMapPool resumeStart;

    /// <summary>
    /// 普通街道池
    /// </summary>
    public CityMapPool[] normals;

    public CityMapPool special;
    public CityMapPool rare;

    private void Start()
    {
        // Without resumeStart, resuming falls back to the start pool, and the object's path is
        // logged.
        if (null == resumeStart)
        {
            resumeStart = start;
            Debug.LogError("[Error]注意，" + transform.GetHierarchyPath() + "未设置resumeStart.");
        }
    }
}
