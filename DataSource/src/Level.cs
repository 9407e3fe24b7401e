/*
 * Holds one serialized map controller per map source and returns the one matching the requested
 * source.
 */
using UnityEngine;

public class Level : MonoBehaviourEx 
{
    public bool enableFall = false;
    /// <summary>
    /// 获取地图控制器
    /// </summary>
    public CityMapCtrl GetMapCtrl(MapSource currentMap)
    {
        switch (currentMap)
        {
            case MapSource.Debug:
                return m_mapCtrlDebug;
            case MapSource.BossBattle:
                return m_mapCtrlBossBattle;
            case MapSource.Robot:
                return m_mapCtrlRobot;
        }
        // Normal has no case, so it and any unlisted value fall back to the main controller.
        return m_mapCtrl;
    }

    public enum MapSource
    {
        Normal,
        BossBattle,
        Robot,
        Debug = 100,
    }

    [SerializeField]
    private CityMapCtrl m_mapCtrl;

    [SerializeField]
    private CityMapCtrl m_mapCtrlRobot;

    [SerializeField]
    private CityMapCtrl m_mapCtrlBossBattle;

    [SerializeField]
    private CityMapCtrl m_mapCtrlDebug;



	private Cat m_cat;


}
