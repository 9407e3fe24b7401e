using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one world per process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the stand-in engine where the Launcher puts it: the shipped StreamingAssets and one
/// persistent folder for the whole run (EasyAssets.LocalIO keeps the paths it first sees), emptied
/// for each test.
/// </summary>
public static class World
{
    public static readonly string repo = FindRepo();
    public static readonly string persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId);

    static string FindRepo()
    {
        string dir = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(dir, "Game.sln"))) dir = Path.GetDirectoryName(dir);
        return dir;
    }

    public static void Reset()
    {
        PlayerLoop.Reset();
        if (Directory.Exists(persistent)) Directory.Delete(persistent, true);
        Directory.CreateDirectory(persistent);
        Application.persistentDataPath = persistent;
        Application.streamingAssetsPath = Path.Combine(repo, "004_DataSource", "StreamingAssets");
        Application.dataPath = Path.Combine(repo, "004_DataSource", "Assets");
    }
}
