using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;

/// <summary>
/// Plays the part of Unity's player with the first scene: sets the paths, builds the start
/// objects, presses the login button once the login view is up, and runs the frame loop until
/// Application.Quit or the time limit, acting between frames on the player's typed lines (look,
/// press NAME, drag NAME DX DY, key KEY, wait SECONDS; see PlayerInput). The game's own Debug log
/// goes to the console.
/// Usage: Launcher [data folder] [seconds] &lt; typed lines
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Run(args);
        // The network threads end with the process, as they do when the player quits.
        Environment.Exit(0);
    }

    public static void Run(string[] args)
    {
        string data = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".runner-data");
        float seconds = args.Length > 1 ? float.Parse(args[1], System.Globalization.CultureInfo.InvariantCulture) : float.PositiveInfinity;
        System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;

        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Application.dataPath = Path.Combine(AppContext.BaseDirectory, "Assets");
        Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");

        FirstScene.Build();
        PlayerLoop.realTime = true;
        PlayerLoop.RunUntil(FirstScene.PressLogin, Math.Min(seconds, 30f));

        // The player's lines, read as they come and acted on between frames.
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            for (string line; null != (line = Console.In.ReadLine());)
            {
                lines.Enqueue(line);
            }
        }) { IsBackground = true }.Start();
        float next = 0;
        string typed;
        for (float elapsed = 0; elapsed < seconds && !PlayerLoop.quit; elapsed += 1f / 60)
        {
            if (elapsed >= next && lines.TryDequeue(out typed))
            {
                next = elapsed + PlayerInput.Do(typed);
            }
            PlayerLoop.RunFrames(1);
        }
        Console.WriteLine(PlayerLoop.quit ? "[Launcher] quit" : "[Launcher] time limit reached");
    }
}
