/*
 * Holds the current game state, the per-run bag of collected items and the end-of-run summary, and
 * offers static helpers that reset or start a run. taskResetGame reloads the level and waits for
 * LevelMngr.loaded, then resets score, player, camera, bag and skills. StartGame runs that reset
 * and then calls ctrl.GameStart. Setting state to Menu from Run or Failed also cleans the scene,
 * and the state name is mirrored into stateGroup. GameClock, below, is a lazily created static
 * clock that accumulates play time across pauses.
 */
using System;
using System.Collections;
using UnityEngine;
using DataSource.Items;
using System.Collections.Generic;


public class Game : SingleBehaviour<Game>
{
    public StateGroup stateGroup;
    /// <summary>
    /// Replaced with a new, empty bag on every reset.
    /// </summary>
    DataSource.Items.SceneItemBag m_sceneItemsBag = new DataSource.Items.SceneItemBag();
    /// <summary>
    /// Stays null until RecalcSummoryInfo runs; summoryTotalMoney depends on it.
    /// </summary>
    DataSource.SummaryInfo m_summoryInfo;


    [SerializeField]
    GameState m_state;

    /// <summary>
    ///  重置
    /// </summary>
    public static void Reset()
    {
        StreetMngr.Reset();
        GameClock.main.playing = false;
        Player.main.state = RoleState.Stand;
        MountUtility.Reset(Player.main.transform);
        // Assigned last and through the state setter, so coming from Run or Failed also runs
        // CleanScene.
        gameState = GameState.Menu;
    }


    public static void StartGame()
    {
        SingleBehaviour<Game>.main.StartCoroutine(taskStartGame());
    }
    static IEnumerator taskStartGame()
    {
        Debug.Log("[StartGame]");
        // The reset must finish, including the level reload, before GameStart runs.
        yield return ResetGameAsync();
        ctrl.GameStart();
    }

    public static void ResetGame()
    {
        SingleBehaviour<Game>.main.StartCoroutine(taskResetGame());
    }
    public static Coroutine ResetGameAsync()
    {
        return SingleBehaviour<Game>.main.StartCoroutine(taskResetGame());
    }
    
    static IEnumerator taskResetGame()
    {
        Odometer.Reset();               
        SingleBehaviour<LevelMngr>.main.ReloadLevel();
        // Polls at the end of each frame until the reloaded level reports loaded.
        while (!LevelMngr.loaded)
        {
            yield return new WaitForEndOfFrame();
        }
        SingleBehaviour<GameScore>.main.Restart();
        Player.main.Reset();
        Player.main.state = RoleState.Stand;
        MountUtility.Reset(Player.main.transform);
        CameraCtrl.main.SetMode(CameraMode.Menu, true);
        SingleBehaviour<Game>.main.m_sceneItemsBag = new DataSource.Items.SceneItemBag();
        User.main.itemMngr.skillCtrl.Clear();
    }

    public static GameStateCtrl ctrl
    {
        get
        {
            // Null when no Game exists; otherwise the controller is created on first use and
            // reused.
            if (null == main)
            {
                return null;
            }
            if (main.m_stateCtrl == null)
            {
                main.m_stateCtrl = new GameStateCtrl(main);
            }
            return main.m_stateCtrl;
        }
    }

    public static GameState gameState
    {
        get
        {
            // With no Game, reads report Menu and writes are ignored.
            if (null == main)
            {
                return GameState.Menu;
            }
            return main.state;
        }
        set
        {
            if (null != main)
            {
                main.state = value;
            }
        }
    }

    public int grade
    {
        get { return SingleBehaviour<GameScore>.main.grade; }
    }

    public SceneItemBag sceneItemBag
    {
        get
        {
            return m_sceneItemsBag;
        }
    }
    public DataSource.SummaryInfo summaryInfo
    {
        get { return m_summoryInfo; }
    }


    public GameState state
    {
        // The getter is private, so other classes read the state through the static gameState.
        private get
        {
            return m_state;
        }
        set
        {
            // Only real transitions trigger scene cleaning and the stateGroup update.
            if (m_state != value)
            {
                if (Application.isPlaying)
                {
                    if (m_state == GameState.Run ||
                        m_state == GameState.Failed)
                    {
                        if (value == GameState.Menu)
                        {
                            CleanScene();
                        }
                    }
                }
                m_state = value;
                // Read back through the getter after assignment, so stateGroup receives the new
                // state.
                this.stateGroup.state = state.ToString();
            }
        }
    }

    private GameStateCtrl m_stateCtrl;


    /// <summary>
    /// 游戏重玩的时候游戏会开始计时异步
    /// 使用这个函数可以保证游戏重玩的时候可以等待游戏计时开始
    /// </summary>
    public Coroutine GameRestartAsync()
    {
        return StartCoroutine(taskRestart());
    }

    IEnumerator taskRestart()
    {
        while (!LevelMngr.loaded)
        {
            yield return new WaitForEndOfFrame();
        }
        // After the level loads, one more frame passes, and then the old clock is discarded. The
        // next GameClock.main access creates a fresh clock that starts playing at that moment.
        yield return new WaitForEndOfFrame();
        GameClock.Reset();
        state = GameState.Run;
    }

    /// <summary>
    /// 游戏复活重来 
    /// </summary>
    public void Rising()
    {
        state = GameState.Run;
    }


    public void CleanScene()
    {
        StreetMngr.Reset();
    }

    public void RecalcSummoryInfo(float moneyPlusRewardPercent)
    {
        Debug.Log("moneyPlusRewardPercent=" + moneyPlusRewardPercent);
        ItemPair goldMoney;
        goldMoney = new DataSource.Items.ItemPair();
        goldMoney.pid = "Money_Gold";
        // The gold in the summary is whatever Money_Gold the scene bag collected this run.
        goldMoney.count = sceneItemBag.Count("Money_Gold");

        m_summoryInfo = new DataSource.SummaryInfo(SingleBehaviour<GameScore>.main.scoreFinal, Odometer.value, goldMoney, 
            SingleBehaviour<GameScore>.main.exp, SingleBehaviour<GameScore>.main.grade, moneyPlusRewardPercent
		);
    }

    private void Update()
    {
        if (!LevelMngr.loaded)
        {
            return;
        }
        // Re-synced every frame once the level is loaded; before that, Update does nothing.
        stateGroup.state = state.ToString();
        if (Input.GetKeyDown(KeyCode.R))
        {
            ctrl.GameRising();
        }

    }


    public ItemPair summoryTotalMoney
    {
        get { return m_summoryInfo.totalMoney; }
    }
}
#region 游戏时间        
/// <summary>
/// Play time equals accumulated seconds plus, while playing, seconds since the last resume.
/// Example: resume at Time.time 10, pause at 25 → 15 stored; resume at 30, read at 32 → 17.
/// </summary>
public class GameClock
{
    private float m_startTime;
    private float m_baseTimeLength;
    private bool m_playing;
    public GameClock()
    {
        // The field starts false, so this goes through the setter and stamps the start time; a new
        // clock counts from its creation.
        playing = true;
    }

    static GameClock m_main = null;
    public static GameClock main
    {
        get
        {
            if (m_main == null)
            {
                m_main = new GameClock();
            }
            return m_main;
        }
    }

    public static void Reset()
    {
        m_main = null;
    }

    public float time
    {
        get
        {
            if (m_playing)
            {
                return m_baseTimeLength + startOffsetTime;
            }
            else
            {
                return m_baseTimeLength;
            }
        }
    }

    public int formatTimeValue
    {
        // One-based whole seconds: time 0.4 → 1, time 3.9 → 4.
        get { return (int)(1 + time); }
    }

    public bool playing
    {
        get { return m_playing; }
        set
        {
            if (m_playing != value)
            {
                m_playing = value;
                if (m_playing)
                {
                    m_startTime = Time.time;
                }
                else
                {
                    // Pausing folds the elapsed stretch into the stored total.
                    m_baseTimeLength += startOffsetTime;
                    m_startTime = 0;
                }
            }
        }
    }

    private float startOffsetTime
    {
        // Never negative, even if Time.time is below the stored start.
        get { return Mathf.Max(0, Time.time - m_startTime); }
    }

}
#endregion  
