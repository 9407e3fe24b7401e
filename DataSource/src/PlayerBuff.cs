using UnityEngine;

public class PlayerBuff : MonoBehaviour {
    
    public string id;

    System.Action onStart;
    System.Action onDestroy;

    /// <summary>
    /// Adds a buff with this id to the player: onStart runs on its first frame, onDestroy when it
    /// ends after time seconds (real seconds when realtime, so a changed time scale does not
    /// stretch it) or when it is removed.
    /// </summary>
    public static void Add(float time, System.Action onStart, System.Action onDestroy, string id, bool realtime)
    {
        PlayerBuff buff = Player.main.gameObject.AddComponent<PlayerBuff>();
        buff.id = id;
        buff.onStart = onStart;
        buff.onDestroy = onDestroy;
        System.Action end = () => buff.Destroy();
        if (realtime) buff.WaitCallRealtime(end, time);
        else buff.WaitCall(end, time);
    }

    public static void Remove(string id)
    {
        // Broadcast to every component on the player; each buff removes itself only if its id
        // matches.
        Player.main.gameObject.SendMessage("RemoveBuff", id, SendMessageOptions.DontRequireReceiver);
    }

    void RemoveBuff(string targetId)
    {
        if (id == targetId)
        {
            // Pending delayed calls are cancelled before destruction so none run on a destroyed
            // buff.
            CreateUtility.CancelWaitCall(this);
            CreateUtility.Destroy(this);
        }
    }

    void Start()
    {
        // onStart must be assigned before the first frame, since it is called without a null
        // check.
        onStart();
    }
    void OnDestroy()
    {
        // Cleared after the call so the callback runs at most once.
        if (null != onDestroy)
        {
            onDestroy();
            onDestroy = null;
        }
    }
}
