/*
 * Each frame, moves this transform onto the player or the cat, chosen by mode, and snaps it to the
 * origin on game restart. ctrlMode reads or switches the mode statically. With no instance it
 * reads as FollowPlayer and ignores writes.
 */
using UnityEngine;

public class CameraMotionController : SingleBehaviour<CameraMotionController>
{
    public enum Mode
    {
        FollowPlayer,
        FollowCat,
    }

    public Mode mode = Mode.FollowPlayer;

    public static Mode ctrlMode
    {
        get
        {
            if (null != SingleBehaviour<CameraMotionController>.main)
            {
                return SingleBehaviour<CameraMotionController>.main.mode;
            }
            return Mode.FollowPlayer;
        }
        set
        {
            if (null != SingleBehaviour<CameraMotionController>.main)
            {
                SingleBehaviour<CameraMotionController>.main.mode = value;
            }
        }
    }

    void Start()
    {
        // Subscribed in Start and removed in OnDestroy, so the handlers stay attached while the
        // object is disabled.
        GameEvents.OnGameRising += OnRising;
        GameEvents.OnGameRestart += OnRestart;
        GameEvents.OnGameFail += OnFail;
    }

    void OnDestroy()
    {
        GameEvents.OnGameFail -= OnFail;
        GameEvents.OnGameRestart -= OnRestart;
        GameEvents.OnGameRising -= OnRising;
    }

    void OnFail()
    {
    }

    void OnRising()
    {
    }

    void OnRestart()
    {
        // Only position is reset here; rotation is left to Update.
        transform.position = Vector3.zero;
    }

    void Update()
    {
        switch (mode)
        {
            case Mode.FollowPlayer:
                {
                    var player = Player.main;
                    if (null != player)
                    {
                        transform.position = player.transform.position;
                        transform.rotation = player.transform.rotation;
                    }
                }
                break;
            case Mode.FollowCat:
                {
                    var cat = Cat.main;
                    if (null != cat)
                    {
                        // Takes the cat's base path position rather than its transform position,
                        // but still uses the cat's rotation.
                        transform.position = cat.basePathPosition;
                        transform.rotation = cat.transform.rotation;
                    }
                }
                break;
        }
    }
}
