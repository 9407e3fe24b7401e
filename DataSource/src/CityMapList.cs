using UnityEngine;

/// <summary>
/// 地图管理
/// </summary>
public class CityMapList : MonoBehaviour
{
    /// <summary>
    /// Streets returned in order by GetStreet.
    /// </summary>
    public Street[] table;
    /// <summary>
    /// Relative weight for PowerRandom selection within the pool.
    /// </summary>
    public float weight = 1;
}
