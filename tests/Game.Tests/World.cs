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
    public static readonly string streaming = Path.Combine(repo, "004_DataSource", "StreamingAssets");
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
        Application.dataPath = Path.Combine(repo, "004_DataSource", "Assets");
        SystemInfo.deviceUniqueIdentifier = Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// The objects of the first scene, up to the login view (as the Launcher builds them).
    /// </summary>
    public static void StartGame()
    {
        FirstScene.Build();
        Assert.True(PlayerLoop.RunUntil(() => null != UnityEngine.Object.FindObjectOfType<UILogin>(), 10));
    }

    public static User NewUser()
    {
        GameObject go = new GameObject("User");
        go.AddComponent<AssetConfig>().Load();
        go.AddComponent<NetWork.GSNet>();
        return go.AddComponent<User>();
    }

    /// <summary>
    /// Online, as AutoLogin makes it before a notice to the server; null when it has not answered
    /// within 10 s.
    /// </summary>
    public static bool? Login()
    {
        bool? result = null;
        new GameObject("login").AddComponent<AutoLogin>().Login(ok => result = ok);
        PlayerLoop.RunUntil(() => result.HasValue, 10);
        return result;
    }

    public static int Count(string pid)
    {
        return User.main.itemMngr.Count(pid);
    }

    public static void Press(GameObject button)
    {
        button.SendMessage("OnClick");
    }
}
