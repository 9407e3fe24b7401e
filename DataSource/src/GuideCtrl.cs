/*
 * Static front end over the singleton's guide library, completed-guide flags and GuideActivate.
 * Check starts a guide that is not yet flagged, whose premise is flagged and which is not already
 * active. Next advances the guide; once its clips run out, it flags the guide, notifies
 * EventGuideRecord and clears the active id. Stop ends a guide, and PauseCtrl pauses or resumes
 * the game through Game.gameState and Time.timeScale.
 */
using UnityEngine;

public class GuideCtrl : SingleBehaviour<GuideCtrl>
{
    public GuideLibrary library;

    public GuideFlags flags;

    public  GuideActivate activate;

    public bool debugNext = false;

    public static GuideID currentID
    {
        get { return main.activate.id; }
    }

    public static void FillFlag()
    {
        if (null == GuideCtrl.main)
        {
            return;
        }

        // Marks every id from Fly to the last, ItemUpgrade2, as done, relying on the enum order.
        for (var i = GuideID.Fly; i <= GuideID.ItemUpgrade2; ++i)
        {
            SetFlag(i, true);
        }
    }

    public static void ClearFlag()
    {
        if (null == GuideCtrl.main)
        {
            return;
        }

        var g = GuideCtrl.main;
        g.flags.Clear();
    }

    /// <summary>
    /// Requires the singleton to exist, because main is used without a null check.
    /// </summary>
    public static void SetFlag(GuideID id, bool has)
    {
        if (has)
        {
            main.flags.Add(id);
        }
        else
        {
            main.flags.Remove(id);
        }
    }

    public static bool HasRecord(GuideID id)
    {
        if (main == null)
        {
            return false;
        }

        return main.flags.Has(id);
    }

    public static bool HasGuide()
    {
       return main.activate.hasGuide;
    }

    public static bool Check(GuideID id)
    {
        if (null == GuideCtrl.main)
        {
            return false;
        }

        var item = main.library.Find(id);
        if (item == null)
        {
            return false;
        }

        // For a guide X with premise P, X starts only when X is unflagged, P is flagged and X is
        // not already active. The id setter then shows X's first clip and pauses if X's define
        // asks for it.
        if (!main.flags.Has(id)
            && main.flags.Has(item.premiseId)
            && main.activate.id != id)
        {
            main.activate.id = id;

            // On that channel, the guide start is also reported through the SDK's event call.
            if (DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360)
            {
                Qihoo360SDK.EventDefine("beginQuide", id.ToString(), id.ToString());
            }

            Debug.Log("当前新手指引：" + id);

            return true;
        }

        return false;
    }

    public static void Save()
    {
        if (null == GuideCtrl.main)
        {
            Debug.Log("找不到GuideFlags!");
            return;
        }

        main.flags.Save();
    }

    public static void Stop()
    {
       main.activate.id = GuideID.None;
    }

    public static void Stop(GuideID currentId)
    {
        if (null == GuideCtrl.main)
        {
            return;
        }

        // This only stops the guide when it is the one currently active, so a stale id cannot end
        // a newer guide.
        if (main.activate.id == currentId)
        {
            main.activate.id = GuideID.None;
        }
    }

    public static void StopOnNextFrame(GuideID currentId)
    {
        // This calls Stop at once; nothing is deferred.
        Stop(currentId);
    }

    public static void Next()
    {
        if (null == GuideCtrl.main)
        {
            return;
        }

        // A false result means no guide is set or no clip is left, so the current id is recorded
        // as done.
        if (!main.activate.Next())
        {
            main.flags.Add(main.activate.id);
            EventGuideRecord.Notify();
            // Setting the id to None goes through SetID, which resumes the game if the ended guide
            // had paused it.
            main.activate.id = GuideID.None;
        }
    }

    public static void Next(GuideID id)
    {
        // Passing None advances whatever guide is active.
        if (id == GuideID.None || main.activate.id == id)
        {
            Next();
        }
    }
   
    public static class PauseCtrl
    {
        public static void Pause()
        {
            Debug.Log("Game Pause!");

            // Without a Game instance nothing changes apart from the log.
            if (null == Game.main)
            {
                return;
            }

            // Only a running game is paused and only a paused one is resumed, so repeated calls
            // have no further effect.
            if (Game.gameState == GameState.Run)
            {
                Game.gameState = GameState.Pause;
                Time.timeScale = 0;
            }
        }

        public static void Resume()
        {
            Debug.Log("Game Resume!");

            if (null == Game.main)
            {
                return;
            }

            if (Game.gameState == GameState.Pause)
            {
                Game.gameState = GameState.Run;
                Time.timeScale = 1;
            }
        }
    }

    public void Update()
    {
        if (debugNext)
        {
            debugNext = !debugNext;
            Next();
        }
    }
}
