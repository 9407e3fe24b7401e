/*
 * Static hub of parameterless game events, each with a Notify method that raises it. Each notifier
 * invokes its event synchronously, so every handler has run before the notifier returns.
 * Subscribers in this code include CalcTimeScale (restart and rising) and GameQuest (rising).
 */
using System;

public static class GameEvents
{
    public static event Action OnScoreUpdate;		// 游戏得分更新
    public static event Action OnGameFail;          // 游戏失败
    public static event Action OnGamePause;         // 游戏暂停
    public static event Action OnGameResume;		// 游戏继续
    public static event Action OnGameRestart;		// 游戏重新开始后将执行
    public static event Action OnGameRising;		// 游戏中途复活
    public static event Action OnGameMapReset;      // 游戏重置地图时
    public static event Action OnEnterLevel;        // 进入新关卡


    public static void NotifyEnterLevel()
    {
        if (OnEnterLevel != null)
        {
            OnEnterLevel();
        }
    }


    /// <summary>
    /// 通知消息
    /// </summary>
    public static void NotifyScoreUpdate()
    {
        if (OnScoreUpdate != null)
        {
            OnScoreUpdate();
        }
    }

    public static void NotifyGameFailed()
    {
        if (OnGameFail != null)
        {
            OnGameFail();
        }
    }

    public static void NotifyGameResume()
    {
        OnGameResume();
    }

    public static void NotifyGameRestart()
    {
        if (OnGameRestart != null)
        {
            OnGameRestart();
        }
    }

    public static void NotifyGameRising()
    {
        if (OnGameRising != null)
        {
            OnGameRising();
        }
    }

    public static void  NotifyGamePause()
    {
        OnGamePause();
    }

    public static void NotifyGameReloadMap()
    {
        if (OnGameMapReset != null)
        {
            OnGameMapReset();
        }
    }
}
