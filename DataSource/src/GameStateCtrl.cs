/*
 * Drives the game through pause, resume, failure, restart, revival and exit to menu. Each step
 * pairs a state change with a UI route opened through the navigation singleton and, where needed,
 * a change to Time.timeScale or the game clock. Restart and exit run as coroutines on the Game
 * component so they can wait: restart waits for GameRestartAsync before raising the restart event,
 * and exit waits a few frames before switching UI.
 */
using UnityEngine;
using System.Collections;

public class GameStateCtrl
{
    /// <summary>
    /// Game instance given at construction; instance state changes and the exit coroutine go
    /// through it, while pause and resume read and write the static Game.gameState.
    /// </summary>
    private Game game;

    public GameStateCtrl(Game mngr)
    {
        game = mngr;
    }

    /// <summary>
    /// Only acts while running; a timeScale of 0 freezes scaled time while the pause view is open.
    /// </summary>
    public void GamePause()
    {
        if(Game.gameState == GameState.Run)
        {
            Game.gameState = GameState.Pause;
            SingleBehaviour<UINavigation>.main.Open("/Pause");
            Time.timeScale = 0.0f;
        }
    }

    public void GameResume()
    {
        if (Game.gameState == GameState.Pause)
        {
            Game.gameState = GameState.Run;
            SingleBehaviour<UINavigation>.main.Open("/Running");
            Time.timeScale = 1.0f;
        }
    }

    /// <summary>
    /// The failure event still fires when the state is neither Failed nor Run, but GameEndLogic
    /// then changes nothing.
    /// </summary>
    public void GameFail()
    {
        if(Game.gameState != GameState.Failed)
        {
            GameEndLogic();
            GameEvents.NotifyGameFailed();
        }
    }

    /// <summary>
    /// Only a running game is ended: the state goes to Failed, the level clock stops, the player
    /// plays its fail action and the death time is stored on the score.
    /// </summary>
    private void GameEndLogic()
    {
        if (Game.gameState == GameState.Run)
        {
            UnityEngine.Debug.Log("停止处理");
            //游戏状态
            game.state = GameState.Failed;
            //停止关卡事件
            GameClock.main.playing = false;
            //角色死亡动作（播放死亡动作，删除自己）
            Player.main.Fail();
            //关闭本次记录
            SingleBehaviour<GameScore>.main.lastDeadTime = Time.time;
        }
    }

    //本方法还承担了第一次游戏运行时对初始化的负担
    public IEnumerator taskStartByGameStateCtrl(bool firstRun)
    {
        // Reload is announced first, and the restart event only after GameRestartAsync has
        // completed.
        GameEvents.NotifyGameReloadMap();

        yield return game.GameRestartAsync();

        //首次打开游戏：
        if (firstRun && null != SingleBehaviour<UINavigation>.main)
            SingleBehaviour<UINavigation>.main.Open("/SelectItem");

        GameEvents.NotifyGameRestart();

        if (DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360)
            Qihoo360SDK.StartLevel(SingleBehaviour<LevelMngr>.main.currentLevelName);
    }

    public void GameStart()
    {
        // Always treated as a first run, and the coroutine handle is dropped; GameStartAsync
        // returns it so callers can wait.
        SingleBehaviour<Game>.main.StartCoroutine(taskStartByGameStateCtrl(true));
    }

    public UnityEngine.Coroutine GameStartAsync(bool firstRun)
    {
        return SingleBehaviour<Game>.main.StartCoroutine(taskStartByGameStateCtrl(firstRun));
    }

    public bool GameRising()
    {
        // At most 10 revivals: at a count of 9 one more is allowed, at 10 this returns false
        // without consuming anything.
        if (SingleBehaviour<GameScore>.main.currentRisingCount < 10)
        {
            DataSource.Items.ItemPair risingTool = GameLogic.GetCurrentRisingConsume();
            // If Consume returns false, nothing else changes and the method returns false.
            if (User.main.itemMngr.Consume(new DataSource.Items.ItemPair[]{
                risingTool
            }))
            {
                SingleBehaviour<GameScore>.main.AddRisingCountAndResetGameClock();
                game.Rising();
                GameEvents.NotifyGameRising();
                Player.main.Rising();
                SingleBehaviour<UINavigation>.main.Open("/Running");
                if (DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360)
                    Qihoo360SDK.buy("game rising", "buy from rising", 1, risingTool.pid, risingTool.count);
                return true;
            }
        }
        return false;
    }

    public void ExitToMenu()
    {
        UnityEngine.Debug.Log("ExitToMenu==========GameEndLogic...=========>Game.gameState != GameState.Menu");
        game.StartCoroutine(taskExitToMenu());
    }

    private IEnumerator taskExitToMenu()
    {
        GameClock.main.playing = false;
        Player.main.state = RoleState.Stand;
        MountUtility.Reset(Player.main.transform);
        game.state = GameState.Menu;
        // The UI switch waits for five end-of-frame points after the Menu state is set.
        for (int i = 0; i < 5; ++i)
            yield return new UnityEngine.WaitForEndOfFrame();
        if (Single<CompetitionCtrl>.main.isCompetition)
        {
            OpenUI("/pvp/pvp_detail");
            Single<CompetitionCtrl>.main.End();
        }
        else
        {
            OpenUI("/");
        }
    }

    public void OpenUI(string pathOrName)
    {
        UnityEngine.Debug.Log("OpenUI:" + pathOrName);
        SingleBehaviour<UINavigation>.main.Open(pathOrName);
    }

    //玩家回来了
    public void GameRun()
    {
        // Only the state changes here; timeScale, clock and UI are left as they are.
        game.state = GameState.Run;
    }
}
