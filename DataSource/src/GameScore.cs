/*
 * Keeps the score, grade, experience, revive count and dodge counters for one run. Each frame,
 * Update reads the odometer and passes the gain in whole distance units to AddScore. AddScore
 * applies the score multiplier, scales the final score by the user's runtime level, and derives
 * grade and exp from the raw score. The same pass also finds the distance-based level box. Restart
 * clears all per-run values and moves the pending double-gold flag into the current run.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameScore : SingleBehaviour<GameScore>
{
    /// <summary>
    /// Also used as the ×10 factor in nextRisingConsume.
    /// </summary>
    public const int MaxRisingCountLimit = 10;

    /// <summary>
    /// Double-gold state for the current run, taken from nextRoundUseDoubleGoldMode at Restart.
    /// </summary>
    bool doubleGoldMode = false;

    [SerializeField]
	private int m_scorePoint; // 得分
    [SerializeField]
    private int m_scorePointFinal;  // 最终得分
    [SerializeField]
    private int m_grade;
    [SerializeField]
    private int m_exp;

    public float runDistance;
    private int m_lastRunDistancePoint;
    public float power;
    public int baseExp;
    private int m_currentRisingCount;

    /// <summary>
    /// Pending flag for the next run; Restart consumes it and sets it back to false, so it applies
    /// to one run only.
    /// </summary>
    public static bool nextRoundUseDoubleGoldMode = false;
    public static void AddItemToBag(DataSource.Items.ItemPair pair)
    {
        if (SingleBehaviour<Game>.main != null)
        {
            SingleBehaviour<Game>.main.sceneItemBag.Add(pair);
        }
    }


    /// <summary>
    /// Counts per obstacle key, cleared by OnReset.
    /// </summary>
    Dictionary<string, int> m_dodge = new Dictionary<string, int>();
    public int GetDodgeCount(string key)
    {
        if (m_dodge.ContainsKey(key))
        {
            return m_dodge[key];
        }
        else return 0;
    }
    public void AddDodgeCount(string key)
    {
        Debug.Log("AddDodgeCount");
        // A missing key is added at 0 and then incremented, so the first call for a key yields 1.
        if (!m_dodge.ContainsKey(key))
        {
            m_dodge.Add(key, 0);
        }
        m_dodge[key]++;
    }


    void ClearDodgeCount()
    {
        m_dodge.Clear();
    }


    public int currentRisingCount
    {
        get { return m_currentRisingCount; }
    }

    /// <summary> 复活 记录时间并重置 </summary>
    public void AddRisingCountAndResetGameClock()
    {
        // This only records the time and bumps the count; no clock is changed here.
        m_lastRisingTime = Time.time;
        m_currentRisingCount++;
    }

    public float lastDeadTime = -1f;

    public float m_lastRisingTime = -1;

    public void Restart()
    {
        lastDeadTime = -1f;
        m_lastRisingTime = -1;
        IsDoubleGoldMode = false;
        doubleGoldMode = nextRoundUseDoubleGoldMode;
        nextRoundUseDoubleGoldMode = false;			
        scoreDoubled = 1;
        m_currentRisingCount = 0;
        OnReset();
    }

    public static bool IsDoubleGoldMode
    {
        get
        {
            if(SingleBehaviour<GameScore>.main != null)
            {
                return SingleBehaviour<GameScore>.main.doubleGoldMode;
            }
            return false;
        }
        set
        {
            if (SingleBehaviour<GameScore>.main != null)
            {
                SingleBehaviour<GameScore>.main.doubleGoldMode = value;
            }
        }
    }

    public DataSource.Items.ItemPair nextRisingConsume
    {
        get
        {
            int risingCount = m_currentRisingCount + 1;
            // With r = revives used + 1, the cost is (r² − r)·10, capped at 2480: 0 used → 0, 1 →
            // 20, 2 → 60, 16 → 2720 → 2480.
            int diamondCost = Mathf.Min(2480, (risingCount * risingCount - risingCount) * MaxRisingCountLimit);
            return new DataSource.Items.ItemPair("Money_Diamond", diamondCost);
        }
    }
    /// <summary> 游戏得分 </summary>
    public int score
    {
        get { return m_scorePoint; }
    }

    public int scoreFinal
    {
        get { return m_scorePointFinal; }
    }

    public int grade
    {
        get { return m_grade; }
    }

    
    [SerializeField]
    private int m_levelBox = -1;
    public int levelBox
    {
        get { return m_levelBox; }
    }

    public int exp
    {
        get { return m_exp; }
    }
    
    public static float playerRunDistance
    {
        get
        {
            if (SingleBehaviour<GameScore>.main == null)
            {
                return 0;
            }
            return SingleBehaviour<GameScore>.main.runDistance;
        }
        set
        {
            // Unlike the getter, this assumes the instance exists.
            SingleBehaviour<GameScore>.main.runDistance = value;
        }
    }
    public int scoreDoubled = 1;
    public static void AddScore(int score)
    {
        if (null != SingleBehaviour<GameScore>.main)
        {
            // The multiplier applies to each gain as it is added, so changing scoreDoubled does
            // not rescale earlier points.
            SingleBehaviour<GameScore>.main.m_scorePoint += score * SingleBehaviour<GameScore>.main.scoreDoubled;
            // Always recomputed from the raw total, so it tracks changes to runtimeUserLevel on
            // the next gain.
            SingleBehaviour<GameScore>.main.m_scorePointFinal = SingleBehaviour<GameScore>.main.m_scorePoint * User.main.runtimeUserLevel;


            // Grade is the index of the first threshold at or above the raw score, or the array
            // length when above all. 500 → 0, 1200 → 2, 5000 → 6.
            int grade = SingleBehaviour<GameScore>.main.gradeZone.Length;
            for (int i = 0; i < SingleBehaviour<GameScore>.main.gradeZone.Length; i++)
            {
                if (SingleBehaviour<GameScore>.main.m_scorePoint <= SingleBehaviour<GameScore>.main.gradeZone[i])
                {
                    grade = i;
                    break;
                }
            }
            SingleBehaviour<GameScore>.main.m_grade = grade;
            // Integer division: a score of 120 with 50 per point adds 2 exp to baseExp.
            SingleBehaviour<GameScore>.main.m_exp = SingleBehaviour<GameScore>.main.baseExp + SingleBehaviour<GameScore>.main.m_scorePoint / SingleBehaviour<GameScore>.main.expPerScore;
        }
    }


    /// <summary>
    /// Ascending raw-score thresholds used by AddScore for the grade.
    /// </summary>
    public int[] gradeZone = new int[] { 500, 1000, 1500, 2000, 3000, 4000 };

    /// <summary>
    /// Ascending distance thresholds used by UpdateScorePoint for the level box.
    /// </summary>
    public int[] lvBoxZone = new int[] { 1500, 3500, 6000 };

    public int expPerScore = 50;

    private void Start()
    {
        Restart();
    }

    private void UpdateScorePoint()
    {
        runDistance = Odometer.value;
        int currentRunDistancePoint = (int)runDistance;
        // Only whole-unit increases score; a fractional or decreasing distance adds nothing.
        if (m_lastRunDistancePoint < currentRunDistancePoint)
        {
            AddScore(currentRunDistancePoint - m_lastRunDistancePoint);
            m_lastRunDistancePoint = currentRunDistancePoint;
        }

        // Level box is the index of the last threshold not above the distance, or −1 below the
        // first. 1000 → −1, 4000 → 1, 7000 → 2.
        int i = lvBoxZone.Length - 1;
        for (int j = 0; j < lvBoxZone.Length; j++)
        {
            if (runDistance < lvBoxZone[j])
            {
                i = j - 1;
                break;
            }
        }
        SingleBehaviour<GameScore>.main.m_levelBox = i;
    }

    private void OnReset()
    {
        m_currentRisingCount = 0;
        m_scorePoint = 0;
        m_scorePointFinal = 0;
        m_levelBox = -1;
        m_grade = 0;
        m_exp = 0;
        runDistance = 0;
        m_lastRunDistancePoint = 0;
        power = 0;		
        ClearDodgeCount();
    }

    private void Update()
    {
        UpdateScorePoint();
    }
}
