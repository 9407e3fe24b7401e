/*
 * Hands out streets one at a time from CityMap's pools. GetStreet walks the current list's table,
 * and once that table is used up or cleared, GetList asks GetPool for a pool and takes a weighted
 * random list from it. After ResetMap or ReturnStart, GetPool serves the start or resume pool
 * once. After that it rolls for special, then rare, with chances that grow with the distance run
 * since the last hit of each. Otherwise it picks a normal pool by distance, and sharedData
 * snapshots and restores the run distance and both bases.
 */
using System;
using UnityEngine;

/// <summary>
/// 地图管理控制器
/// <code>
/// GetStreet永远都会返回一个合法的Street。
/// 无视地图配置的任何问题，总会选择继续下去。
/// </code>
/// </summary>
[ExecuteInEditMode]
public class CityMapCtrl : MonoBehaviour
{
    /// <summary>
    /// 无论如何不使用CreateUtility.Destroy，除非真的为NULL
    /// </summary>
    public CityMap map;

    public bool noRepeatList = false;
    public bool debugNextStreet = false;
    public bool debugReset;
    private float m_debugNormalRunDistance;
    private float m_debugRareRunDistance;
    private float m_debugSpecialRunDistance;
    public bool debugLog = true;

    ////////////////////////////////////////////////////////////

    /// <summary>
    /// 当前街筒出现的Pool
    /// </summary>
    private CityMapPool m_currentPool;

    /// <summary>
    /// 当前挑选的街筒
    /// </summary>
    private CityMapList m_currentList;

    private int m_currentListInsId = -1;
    /// <summary>
    /// 当前街筒的正在使用的Street
    /// </summary>
    private Street m_currentStreet;

    /// <summary>
    /// 当前街筒的正在使用的Street.
    /// </summary>
    private int m_currentStreetIndex;

    private Mode m_enterMode;

    /// <summary>
    /// Player run distance at the last rare hit, or at Start; CheckRare measures from here.
    /// </summary>
    private float m_rareRunDistance;

    /// <summary>
    /// Player run distance at the last special hit, or at Start; CheckSpecial measures from here.
    /// </summary>
    private float m_specialRunDistance;

    /// <summary>
    /// Both bases start at the current run distance, so the special and rare chances begin from
    /// zero distance run.
    /// </summary>
    private void Start()
    {
        ResetDistance(ref m_specialRunDistance);
        ResetDistance(ref m_rareRunDistance);
    }

    /// <summary>
    /// 竞技执行对象
    /// </summary>
    private static bool competitionPassSpecialPool
    {
        get { return Single<CompetitionCtrl>.main.isCompetition; }
    }

    /// <summary>
    /// 权重计算
    /// </summary>
    private static float CalcWeight(float distance,
        float magicNumberA, float magicNumberB, float magicNumberC, float magicNumberD,
        float weightMin, float weightMax)
    {
        //y = Ax*x+Bx+C
        float ret = Mathf.Clamp(
            (magicNumberA * distance * distance + magicNumberB * distance + magicNumberC) / magicNumberD,
            weightMin,
            weightMax);
        // Divides the quadratic by D, then clamps the result into [weightMin, weightMax].
        return ret;
    }

    private static float GetDistanceByBase(float distanceBase)
    {
        return GameScore.playerRunDistance - distanceBase;
    }

    /// <summary>
    /// 是否稀有池
    /// </summary>
    protected static bool CheckRare(ref float distanceBase)
    {
        // Example: 2000 run since the last rare gives (-172 + 397.14 - 155.714)/100 ≈ 0.694; 1000
        // gives a small negative value, which is clamped to 0; the cap is 0.7.
        var ratio = CalcWeight(GetDistanceByBase(distanceBase),
            -0.000043f, 0.19857f, -155.714f, 100,
            0, 0.7f);
        if (UnityEngine.Random.Range(0f, 1f) <= ratio)
        {
            // A hit moves the base to the current distance, which drops the chance back toward 0.
            ResetDistance(ref distanceBase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 是否特殊地图
    /// </summary>
    protected static bool CheckSpecial(ref float distanceBase)
    {
        // In competition, special pools never appear.
        if (competitionPassSpecialPool)
        {
            return false;
        }

        // 设定服务器推送最低解锁等级。(至少高于起始地图等级)
        if (User.main.levelData.unlockLevel.Count <= 1)
        {
            return false;
        }

        // Example: 3000 run since the last special gives (180 - 150)/100 = 0.3; up to 2500 the
        // value is 0 or below, and from 3500 on it sits at the 0.7 cap.
        var ratio = CalcWeight(GetDistanceByBase(distanceBase),
            0.00002f, -0.05f + 0, 0 + 0, 100,
            0, 0.7f);
        if (UnityEngine.Random.Range(0f, 1f) <= ratio)
        {
            ResetDistance(ref distanceBase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// 级连调用以重置，一定要工作，而且让下一个街道一定刷从起点刷出
    /// </summary>
    public void ResetMap()
    {
        // Clearing the list makes the next GetStreet call GetList, and Mode.Start makes GetPool
        // return map.start; the distance bases are kept.
        m_currentPool = null;
        m_currentList = null;
        m_currentStreet = null;
        m_currentStreetIndex = 0;
        m_enterMode = Mode.Start;
    }

    /// <summary>
    /// 进入起点模式
    /// </summary>
    public void ReturnStart()
    {
        // Same as ResetMap, except the next pool is map.resumeStart.
        m_enterMode = Mode.ResumeStart;
        m_currentList = null;
        m_currentPool = null;
        m_currentStreet = null;
        m_currentStreetIndex = 0;
    }

    /// <summary>
    /// 获取当前使用的Street。
    /// </summary>
    public Street currentStreet
    {
        get { return m_currentStreet; }
    }

    /// <summary>
    /// 获取下一个Street。
    /// </summary>
    public Street GetStreet()
    {
        // An index past the end means the list is used up; GetList resets the index to 0 for the
        // fresh list.
        if (null == m_currentList || m_currentStreetIndex >= m_currentList.table.Length)
        {
            m_currentList = GetList();
        }
        // Post-increment: returns the street at the index and moves on to the next.
        m_currentStreet = m_currentList.table[m_currentStreetIndex++];
        return m_currentStreet;
    }

    /// <summary>
    /// 获取下一个街筒池，此处涉及到进入模式和权重处理
    /// </summary>
    private CityMapPool GetPool()
    {
        CityMapPool ret;
        // Start and ResumeStart each apply to one pool only, then the normal choice resumes.
        if (m_enterMode == Mode.Start)
        {
            ret = map.start;
            m_enterMode = Mode.Normal;
        }
        else if (m_enterMode == Mode.ResumeStart)
        {
            ret = map.resumeStart;
            m_enterMode = Mode.Normal;
        }
        else if (CheckSpecial(ref m_specialRunDistance))
        {
            // Special is rolled before rare; when special hits, rare is not rolled and its base is
            // not reset.
            ret = map.special;
        }
        else if (CheckRare(ref m_rareRunDistance))
        {
            ret = map.rare;
        }
        else
        {
            ret = FindNormalPool();
        }
        return ret;
    }

    private CityMapPool FindNormalPool()
    {
        // Returns the first normal pool whose distance range holds the run distance, else the
        // first normal pool, or null when there are none.
        if (0 < map.normals.Length)
        {
            for (int i = 0; i < map.normals.Length; ++i)
            {
                if (map.normals[i].CheckDistanceField(GameScore.playerRunDistance))
                {
                    return map.normals[i];
                }
            }
            return map.normals[0];
        }
        return null;
    }

    private static void ResetDistance(ref float distance)
    {
        distance = GameScore.playerRunDistance;
    }

    private CityMapList GetList()
    {
        m_currentPool = GetPool();
        m_currentStreetIndex = 0;
        CityMapList ret = m_currentPool.GetRandomMapList();
        m_currentListInsId = ret.GetInstanceID();
        return ret;
    }

    public class RunDistance
    {
        public float normal;
        public float rare;
        public float special;
    }

    /// <summary>
    /// The getter builds a new snapshot each time; the setter also writes the global
    /// GameScore.playerRunDistance.
    /// </summary>
    public RunDistance sharedData
    {
        get
        {
            return new RunDistance
            {
                normal = GameScore.playerRunDistance,
                rare = m_rareRunDistance,
                special = m_specialRunDistance
            };
        }
        set
        {
            GameScore.playerRunDistance = value.normal;
            m_rareRunDistance = value.rare;
            m_specialRunDistance = value.special;
        }
    }

    private enum Mode
    {
        /// <summary>
        /// 进入普通游戏模式
        /// </summary>
        Normal,

        /// <summary>
        /// 进入起点模式
        /// </summary>
        Start,

        /// <summary>
        /// 继续游戏状态
        /// </summary>
        ResumeStart
    }
}
