using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the stand-in engine where the Launcher puts it: the shipped StreamingAssets and one
/// persistent folder for the whole run (EasyAssets.LocalIO and CDataMngr keep what they first
/// see), emptied for each test. One game server stand-in serves the run; the persistent copy of
/// data/config.xml points the client at it, as a player's own copy would. The helpers the test
/// files share sit here and, for the prefabs, in Prefabs.cs.
/// </summary>
public static partial class World
{
    public static readonly string repo = FindRepo();
    public static readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);
    public static readonly string streaming = Path.Combine(repo, "DataSource", "StreamingAssets");
    public static readonly GameServer.Server server = new GameServer.Server();
    public static readonly int port = server.Start(0);
    public static StringWriter log;

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static void Reset()
    {
        EasyNet.GSLinker.GetInstance().Finit();
        PlayerLoop.Reset();
        log = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(log));
        if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
        string config = Path.Combine(persistent, "assets", "data", "config.xml");
        Directory.CreateDirectory(Path.GetDirectoryName(config));
        File.WriteAllText(config, File.ReadAllText(Path.Combine(streaming, "data", "config.xml"))
            .Replace("<Port>9950</Port>", "<Port>" + port + "</Port>"));
        Application.persistentDataPath = persistent;
        Application.streamingAssetsPath = streaming;
        Application.dataPath = Path.Combine(repo, "DataSource", "Assets");
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// The first scene, as the Launcher builds it, up to the menu of a new user: the login view
    /// up, the home page shown, the first level loaded and the player standing in it.
    /// </summary>
    public static void StartGame()
    {
        Reset();
        Restart();
    }

    /// <summary>
    /// The program started again on the same persistent folder (the network closed, the world
    /// gone), up to the menu.
    /// </summary>
    public static void Restart()
    {
        EasyNet.GSLinker.GetInstance().Finit();
        PlayerLoop.Reset();
        FirstScene.Build();
        Assert.True(Until(() => null != Find<UILogin>() && null != Find<MainPropertyView>() && LevelMngr.loaded && null != Player.main && RoleState.Stand == Player.main.state, 10));
        PlayerLoop.RunFrames(1);
    }

    /// <summary>
    /// The login button pressed, up to the end of the login (the award view asked for).
    /// </summary>
    public static void Login()
    {
        int shown = log.ToString().Split("-------->Open UI:UILogonAward").Length;
        Press("LoginNormal");
        Assert.True(Wait(() => log.ToString().Split("-------->Open UI:UILogonAward").Length > shown));
    }

    /// <summary>
    /// Frames until done() holds, at most seconds of game time.
    /// </summary>
    public static bool Wait(Func<bool> done, float seconds = 5)
    {
        return PlayerLoop.RunUntil(done, seconds);
    }

    /// <summary>
    /// Frames of game time until done() holds, game time running ahead of the wall clock (where
    /// no other thread's work is waited for).
    /// </summary>
    public static bool Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 60)
        {
            PlayerLoop.Frame(1f / 60);
        }
        return done();
    }

    public static T Find<T>() where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// The view once it is up and started.
    /// </summary>
    public static T Shown<T>() where T : UnityEngine.Object
    {
        Assert.True(Wait(() => null != Find<T>()));
        PlayerLoop.RunFrames(1);
        return Find<T>();
    }

    /// <summary>
    /// A tap on the object of the screen at path, as the player gives it.
    /// </summary>
    public static GameObject Press(string path)
    {
        string error;
        GameObject go = PlayerInput.Press(path, out error);
        Assert.True(null == error, error);
        return go;
    }

    /// <summary>
    /// A swipe on the object of the screen at path.
    /// </summary>
    public static void Drag(string path, float dx, float dy)
    {
        string error;
        PlayerInput.Drag(path, new Vector2(dx, dy), out error);
        Assert.True(null == error, error);
    }

    /// <summary>
    /// Whether the navigation gets to the page of that name within 5 s.
    /// </summary>
    public static bool Opened(string page)
    {
        return Wait(() => null != UINavigation.main.m_current && page == UINavigation.main.m_current.name);
    }

    /// <summary>
    /// The header's back button, up to the home page.
    /// </summary>
    public static MainPropertyView Home()
    {
        Press("OnBackClick");
        Assert.True(Opened("Root"));
        return Shown<MainPropertyView>();
    }

    /// <summary>
    /// What the engine sends on a contact with the player's body (physics here answers "no hit").
    /// </summary>
    public static void Touch(GameObject go)
    {
        go.SendMessage("OnTriggerEnter", Player.main.GetComponent<Collider>(), SendMessageOptions.RequireReceiver);
    }

    /// <summary>
    /// What the engine sends when the player's controller runs head on into a wall of the street
    /// (the streets' art, walls included, is missing: the wall is made here).
    /// </summary>
    public static GameObject HitWall()
    {
        GameObject wall = new GameObject("Wall");
        wall.layer = (int)Layer.Wall;
        ControllerColliderHit hit = new ControllerColliderHit { gameObject = wall, normal = -Player.main.transform.forward };
        Player.main.gameObject.SendMessage("OnControllerColliderHit", hit, SendMessageOptions.RequireReceiver);
        return wall;
    }

    public static int Count(string pid)
    {
        return User.main.itemMngr.Count(pid);
    }

    /// <summary>
    /// The server stand-in gets a message of this type from this user within 5 s.
    /// </summary>
    public static bool Sent<T>(int type, Func<T, bool> match)
    {
        return Wait(() => server.Received.Exists(m => m.DbId == User.main.DBID && m.Type == type && match((T)m.Message)));
    }
}
