/*
 * Tests of the game's asset pipeline, run end to end against plain folders under World.persistent.
 * `remote` plays the server, `assets` is the installed asset folder, and cache/downloads holds
 * fetched files until they are moved in. The helpers write real files and return index lines built
 * from those files, so a test can build server lists whose MD5s and sizes match what is on disk,
 * then delete or move a file to force a failure. Each test resets World or starts the game, writes
 * everything its job reads, and only then activates the component, because activation starts the
 * job. It then pumps PlayerLoop.RunUntil, a bounded wait, until the job's done flag shows, and
 * checks files and the log.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using EasyAssets;
using UnityEngine;
using Xunit;
using static World;
using static Views;

/// <summary>
/// Jobs B1–B6: asset export, update and loading. A folder under the persistent one plays the
/// asset server (a host without "://" is read as a file: URL); each test writes what its job reads.
/// </summary>
public class AssetTests
{
    /// <summary>
    /// Static readonly, so the three paths are built once from World.persistent when the class is
    /// first used and are shared by every test.
    /// </summary>
    static readonly string remote = World.persistent + "/remote";
    static readonly string assets = World.persistent + "/assets";
    static readonly string downloads = World.persistent + "/cache/downloads";

    /// <summary>
    /// Writes a file (folders made) and gives its index line "path : md5 : size" relative to root.
    /// </summary>
    static string Put(string root, string path, string text)
    {
        // Paths use '/' and may hold subfolders, so the parent folder is created before writing.
        string file = root + "/" + path;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
        // The index line is computed from the file as written rather than from the text. Put(root,
        // "data/a.txt", "a") gives "data/a.txt : <MD5> : 1", since File.WriteAllText writes UTF-8
        // without a byte-order mark.
        return Line(root, path);
    }

    static string Line(string root, string path)
    {
        // The " : " separator is what the tests split on: field 1 is the MD5 and field 2 the
        // length in bytes.
        return path + " : " + MD5.ComputeFromFile(root + "/" + path) + " : " + new FileInfo(root + "/" + path).Length;
    }

    /// <summary>
    /// A stand-in asset bundle: a zip whose entries are (name, text) pairs; gives its index line.
    /// </summary>
    static string PutBundle(string root, string path, params (string name, string text)[] entries)
    {
        string file = root + "/" + path;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        // The archive must be disposed before Line reads the file; until then the zip is not fully
        // written, and its MD5 and size would not be those of the finished bundle.
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
        {
            foreach (var entry in entries)
            {
                // Each entry's writer is closed before the next entry is created, because a
                // ZipArchive in Create mode allows only one open entry stream at a time.
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry.name).Open()))
                {
                    writer.Write(entry.text);
                }
            }
        }
        return Line(root, path);
    }

    static GameObject Step(string name, GameObject next)
    {
        GameObject go = new GameObject(name);
        // The object starts inactive, so its components do not run until a test or the step before
        // it activates it.
        go.SetActive(false);
        if (null != next)
        {
            go.AddComponent<CmdSetActive>().target = next;
        }
        return go;
    }

    /// <summary>
    /// The first scene's boot steps (ExportAssets → AssetInfoList → AssetConfig → AssetUpdate,
    /// each "Do" waking the next) with downloads enabled; runs until the last "Do" wakes the game.
    /// </summary>
    static AssetUpdate Boot(int retries = 3)
    {
        // The loop is cleared before the scene is built, so nothing left over from an earlier test
        // runs during this boot.
        PlayerLoop.Reset();
        FirstScene.Build();
        GameObject step = Find<ExportAssets>().gameObject;
        // Walks the CmdSetActive targets from the ExportAssets step until it reaches the object
        // holding AssetUpdate. The loop has not run yet, so the two settings below are in place
        // before the update starts.
        while (null == step.GetComponent<AssetUpdate>())
        {
            step = step.GetComponent<CmdSetActive>().target;
        }
        AssetUpdate update = step.GetComponent<AssetUpdate>();
        update.enableAssetDownload = true;
        update.downloadErrorRetryCount = retries;
        // Assert.True fails the test if the Game component never appears within the bound.
        Assert.True(PlayerLoop.RunUntil(() => null != Find<Game>(), 10));
        return update;
    }

    /// <summary>
    /// An installed game (assetinfo.txt in place, so no first-run export) whose assetconfig.txt
    /// uses bundles from the remote folder with the given groups enabled.
    /// </summary>
    static void Install(params AssetGroup[] groups)
    {
        // File.Copy neither creates folders nor overwrites, so the folder is made first and this
        // should be called once per test, after a reset.
        Directory.CreateDirectory(assets);
        File.Copy(World.streaming + "/assetinfo.txt", assets + "/assetinfo.txt");
        Config(groups);
    }

    static void Config(params AssetGroup[] groups)
    {
        // The server URL is the bare remote folder. Groups not passed keep AssetConfigData's
        // defaults.
        AssetConfigData data = new AssetConfigData { downloadServerUrl = remote };
        foreach (AssetGroup group in groups)
        {
            data.SetEnable(group, true);
        }
        // Config does not create the assets folder, so a first boot or Install must have made it.
        File.WriteAllText(assets + "/" + AssetConfig.filePath, data.ToJson());
    }

    /// <summary>
    /// The server's Android/assetinfo.txt: the shipped list plus the given files (text = path).
    /// </summary>
    static void RemoteInfo(params (string path, AssetGroup group)[] files)
    {
        string root = remote + "/Android";
        // The list starts from the shipped one, so every exported file is already listed with a
        // matching MD5 and is not fetched again. Only the files added here differ.
        AssetFileData data = AssetFileData.LoadJson(File.ReadAllText(World.streaming + "/assetinfo.txt"));
        foreach (var file in files)
        {
            // Each added file's content is its own path, which lets a test check which file ended
            // up where.
            string[] line = Put(root, file.path, file.path).Split(" : ");
            data.fileInfos.Add(new AssetFileData.FileInfo { filePath = file.path, md5Code = line[1], fileLength = int.Parse(line[2]), assetGroup = file.group });
        }
        // The list is written last, so it also lands under Android, next to the files it names.
        Put(root, AssetInfoList.filePath, data.ToJson());
    }

    [Fact]
    public void B1_FirstRunExportsThenChangedFilesOfEnabledGroupsAreDownloadedAndMovedIn()
    {
        World.Reset();
        // With no config on the first boot, the run only exports the shipped files into assets and
        // still reports OK.
        Assert.Equal(AssetUpdate.Result.OK, Boot().downloadResult);
        Assert.Equal(File.ReadAllText(World.streaming + "/data/item.xml"), File.ReadAllText(assets + "/data/item.xml"));

        // The next start, once the config names a server and groups; the exported files match
        // their MD5s, so only the new file is fetched.
        Config(AssetGroup.Default, AssetGroup.Level01);
        // Level02's group is not enabled, so its bundle must stay on the server, as the last
        // assertion checks.
        RemoteInfo(("bundles/level01.assetBundle", AssetGroup.Level01), ("bundles/level02.assetBundle", AssetGroup.Level02));
        PlayerLoop.Reset();
        Assert.Equal(AssetUpdate.Result.OK, Boot().downloadResult);
        Assert.Equal("bundles/level01.assetBundle", File.ReadAllText(assets + "/bundles/level01.assetBundle"));
        // The fetched file was moved out of the downloads cache, not copied.
        Assert.False(File.Exists(downloads + "/bundles/level01.assetBundle"));
        Assert.False(File.Exists(assets + "/bundles/level02.assetBundle"));
    }

    [Fact]
    public void B1_AMissingRemoteFileFailsAfterTheRetriesAndNothingIsMovedIn()
    {
        World.Reset();
        Install(AssetGroup.Level01);
        // Both files are written and listed. Then b is deleted while its index line stays, so the
        // server list names a file that cannot be fetched.
        RemoteInfo(("bundles/a.assetBundle", AssetGroup.Level01), ("bundles/b.assetBundle", AssetGroup.Level01));
        File.Delete(remote + "/Android/bundles/b.assetBundle");

        Assert.Equal(AssetUpdate.Result.Fail, Boot(2).downloadResult);
        // Boot(2) yields exactly two "Download failed" lines, so the retry count is the number of
        // failed attempts logged.
        Assert.Equal(2, Regex.Matches(World.log.ToString(), "Download failed").Count);
        // a was fetched into the cache but not moved in, because files are moved in only after
        // every download succeeds.
        Assert.True(File.Exists(downloads + "/bundles/a.assetBundle"));
        Assert.False(File.Exists(assets + "/bundles/a.assetBundle"));
    }

    /// <summary>
    /// bundles/BM.data (its BundleData list) and each bundle, holding "<alias>.prefab".
    /// </summary>
    static void PutBundles(params BundleData[] bundles)
    {
        foreach (BundleData bundle in bundles)
        {
            // Each bundle's zip holds one entry named after its first include. For example,
            // "Assets/Prefabs/Hud.prefab" gives the entry "Hud.prefab".
            PutBundle(assets, "bundles/" + bundle.name + ".assetBundle", (Path.GetFileName(bundle.includs[0]), ""));
        }
        // BM.data is itself a zip whose BundleData.txt is the JSON of every bundle passed.
        PutBundle(assets, "bundles/BM.data", ("BundleData.txt", LitJson.JsonMapper.ToJson(bundles)));
    }

    static BundleData Bundle(string name, string parent, string alias)
    {
        // An empty parent marks a root bundle. B6 passes "base" as hud's parent.
        BundleData data = new BundleData { name = name, parent = parent };
        data.includs.Add("Assets/Prefabs/" + alias + ".prefab");
        data.includeGUIDs.Add("guid-" + alias);
        // Each include gets a GUID of "guid-" plus the alias, mapped back to that alias.
        data.guidToAlias["guid-" + alias] = alias;
        return data;
    }

    [Fact]
    public void B2_LevelCardDownloadsItsGroupShowsTheLoadingViewThenSuccess()
    {
        World.StartGame();
        // As an installed game in bundle mode has them after its start: downloads on, the config
        // (Level02's group not here) and the server's list, which its update fetched into the cache.
        AssetUpdate.main.enableAssetDownload = true;
        Config(AssetGroup.Default, AssetGroup.Level01);
        RemoteInfo(("bundles/level02.assetBundle", AssetGroup.Level02));
        Directory.CreateDirectory(downloads);
        // The server list is copied into the downloads cache by hand, standing in for what the
        // update fetched.
        File.Copy(remote + "/Android/" + AssetInfoList.filePath, downloads + "/" + AssetInfoList.filePath);
        Press("OnEnterSceneChange");
        Shown<SelectScene>();
        Press("OnRightClick");
        // After one right press, the second SceneInfo card is checked; Level02's group is not
        // enabled, so its download marker shows.
        SceneInfo card = Object.FindObjectsOfType<SceneInfo>()[1];
        Assert.True(card.downloadObj.activeSelf);
        Press("OnSceneClick");
        // The card's progress sprite reaching 1 marks the download's end.
        Assert.True(PlayerLoop.RunUntil(() => card.downloadProcessSprite.fillAmount == 1, 5));
        string log = World.log.ToString();
        Assert.Contains("-------->Open UI:UINetLoading", log);
        Assert.Contains("-------->Close UI:UINetLoading", log);
        Assert.Contains("sceneinfo download success=True", log);
        Assert.True(File.Exists(assets + "/bundles/level02.assetBundle"));
        // After the download, the config file written back in assets contains a "has" flag set to
        // true.
        Assert.Contains("\"has\": true", File.ReadAllText(assets + "/" + AssetConfig.filePath));
    }

    // The mended path: with downloads off the view's update ends (Fail) instead of spinning.
    [Fact]
    public void B2_UpdateViewEndsWhenDownloadsAreOff()
    {
        World.StartGame();
        UpdateAssetsView view = Find<UpdateAssetsView>();
        // The view disables itself when its update ends. The bound fails the test if it keeps
        // spinning.
        Assert.True(PlayerLoop.RunUntil(() => !view.enabled, 2));
        Assert.Equal(1, view.bar.progress);
        Assert.Equal(AssetUpdate.Result.Fail, AssetUpdate.main.downloadResult);
    }

    /// <summary>
    /// The game's own package: Application.streamingAssetsPath pointed at a folder of the test's
    /// making (LocalIO's cached folders are not used by these jobs).
    /// </summary>
    static string Package()
    {
        string package = World.persistent + "/package";
        // Every later read of the package in the test goes to this folder.
        Application.streamingAssetsPath = package;
        return package;
    }

    [Fact]
    public void B3_PackageUpdateDownloadsChangedBundlesOfEnabledModulesAndTheLauncherClonesTheLastMainAsset()
    {
        World.Reset();
        string package = Package();
        // base.bundle is in the package and its same line is reused in the server index, so it
        // matches and is not fetched.
        string baseLine = PutBundle(package, "bundles/base.bundle", ("Base.prefab", ""));
        Put(package, "index.txt", baseLine);
        // The local config enables the main package and not levels; that choice decides what is
        // fetched.
        Put(package, "config.txt", "[AssetsServer]\nhost = file://" + remote + "\n[Packages]\nmain = True\nlevels = False\n");
        // The server config turns main off, yet the assertion after the update finds "main =
        // True", so the local Packages flags are kept. Under [main], base = 1 and game = 2 set the
        // load order that the launcher follows.
        Put(remote, "config.txt", "[AssetsServer]\nhost = file://" + remote + "\n[Packages]\nmain = False\nlevels = False\n"
            + "[main]\ngame = 2\nbase = 1\n[levels]\ncity = 3\n");
        string[] index =
        {
            baseLine,
            PutBundle(remote, "bundles/game.bundle", ("Game.prefab", "")),
            PutBundle(remote, "bundles/city.bundle", ("City.prefab", "")),
        };
        // "bad line" has no " : " fields. It is logged, and the index written to assets holds only
        // the three valid lines.
        Put(remote, "index.txt", string.Join("\n", index) + "\nbad line\n");

        EasyDownload download = new GameObject("EasyDownload").AddComponent<EasyDownload>();
        Assert.True(PlayerLoop.RunUntil(() => download.isDone, 5));
        Assert.True(download.success);
        Assert.True(File.Exists(assets + "/bundles/game.bundle"));
        // city belongs to the levels package, which is off, so it is not fetched.
        Assert.False(File.Exists(assets + "/bundles/city.bundle"));
        Assert.Equal(index, File.ReadAllLines(assets + "/index.txt"));
        Assert.Contains("main = True", File.ReadAllText(assets + "/config.txt"));
        Assert.Contains("UpdateAssetIndex格式错误:bad line", World.log.ToString());

        bool loaded = false;
        System.Action onLoaded = () => loaded = true;
        EasyLauncher.onLoaded += onLoaded;
        new GameObject("EasyLauncher").AddComponent<EasyLauncher>();
        Assert.True(PlayerLoop.RunUntil(() => loaded, 2));
        EasyLauncher.onLoaded -= onLoaded;
        // Trace: the launcher loads base (1), then game (2), and clones the main asset of the last
        // one, which gives "Game(Clone)".
        Assert.NotNull(GameObject.Find("Game(Clone)"));
        string log = World.log.ToString();
        Assert.True(log.IndexOf("LoadBundle:base.bundle") < log.IndexOf("LoadBundle:game.bundle"));
    }

    [Fact]
    public void B3_AFailedUpdateKeepsTheConfigAndTheNextOneMovesInWhatItHadFetched()
    {
        World.Reset();
        string package = Package();
        // An empty package index makes every server file new.
        Put(package, "index.txt", "");
        string config = "[AssetsServer]\nhost = file://" + remote + "\n[Packages]\nmain = True\n";
        Put(package, "config.txt", config);
        Put(remote, "config.txt", config + "[main]\ngame = 2\nbase = 1\n");
        Put(remote, "index.txt", PutBundle(remote, "bundles/game.bundle", ("Game.prefab", "")) + "\n"
            + PutBundle(remote, "bundles/base.bundle", ("Base.prefab", "")));
        // base.bundle is moved out of bundles/, so its fetch fails while game.bundle's succeeds.
        File.Move(remote + "/bundles/base.bundle", remote + "/base.bundle");

        EasyDownload download = new GameObject("EasyDownload").AddComponent<EasyDownload>();
        Assert.True(PlayerLoop.RunUntil(() => download.isDone, 5));
        Assert.False(download.success);
        // After the failure the config in assets is exactly the package's, not the server's.
        Assert.Equal(config, File.ReadAllText(assets + "/config.txt"));

        // With the file put back, the second run succeeds and game.bundle, fetched in the first
        // run, ends up in assets.
        File.Move(remote + "/base.bundle", remote + "/bundles/base.bundle");
        download = new GameObject("EasyDownload").AddComponent<EasyDownload>();
        Assert.True(PlayerLoop.RunUntil(() => download.isDone, 5));
        Assert.True(download.success);
        Assert.True(File.Exists(assets + "/bundles/game.bundle"));
    }

    /// <summary>
    /// The scene's task list, run to its end: each child runs in name order once the one before
    /// hides itself.
    /// </summary>
    static EasyUpdateCtrl ModuleUpdate()
    {
        GameObject tasks = new GameObject("Update");
        // The parent stays inactive until every child and EasyTaskCtrl is added. The number
        // prefixes set the name order the tasks run in.
        tasks.SetActive(false);
        Child(tasks, "1 Export").AddComponent<ExportStreamingAssets>();
        Child(tasks, "2 Host").AddComponent<RemoteHostSetting>();
        EasyUpdateCtrl ctrl = Child(tasks, "3 Modules").AddComponent<EasyUpdateCtrl>();
        tasks.AddComponent<EasyTaskCtrl>();
        tasks.SetActive(true);
        Assert.True(PlayerLoop.RunUntil(() => ctrl.isDone, 5));
        return ctrl;
    }

    [Fact]
    public void B4_ModuleUpdateFetchesTheChangedFilesOfEnabledModules()
    {
        World.Reset();
        string package = Package();
        // The package index lists data/a and data/b with their real MD5s.
        Put(package, "index.txt", Put(package, "data/a.txt", "a") + "\n" + Put(package, "data/b.txt", "b"));
        Put(package, "update.txt", "[AssetsServer]\nhost = file://" + remote + "\n[Modules]\nlevel01 = True\nlevel02 = False\n");
        // level01's list holds a changed a ("a2"), b with the package's own line, so it matches
        // and is not fetched, and a new l1. level02 is disabled, so l2 must stay away.
        Put(remote, "modules/level01.txt", Put(remote, "data/a.txt", "a2") + "\n" + Line(package, "data/b.txt") + "\n"
            + Put(remote, "bundles/l1.bundle", "l1"));
        Put(remote, "modules/level02.txt", Put(remote, "bundles/l2.bundle", "l2"));

        EasyUpdateCtrl ctrl = ModuleUpdate();
        Assert.True(ctrl.success);
        Assert.Equal("b", File.ReadAllText(assets + "/data/b.txt"));
        Assert.Equal("a2", File.ReadAllText(assets + "/data/a.txt"));
        Assert.Equal("l1", File.ReadAllText(assets + "/bundles/l1.bundle"));
        Assert.False(File.Exists(assets + "/bundles/l2.bundle"));
        // The log never names data/b.txt, so an unchanged file is not even tried.
        Assert.DoesNotContain("data/b.txt", World.log.ToString());
    }

    [Fact]
    public void B4_AFileThatFailsEndsTheUpdateWithItsErrorAndNothingIsMovedIn()
    {
        World.Reset();
        string package = Package();
        Put(package, "index.txt", "");
        Put(package, "update.txt", "[AssetsServer]\nhost = file://" + remote + "\n[Modules]\nlevel01 = True\n");
        // b is listed and then deleted, so one fetch in the module fails.
        Put(remote, "modules/level01.txt", Put(remote, "bundles/a.bundle", "a") + "\n" + Put(remote, "bundles/b.bundle", "b"));
        File.Delete(remote + "/bundles/b.bundle");

        EasyUpdateCtrl ctrl = ModuleUpdate();
        Assert.False(ctrl.success);
        Assert.NotEmpty(ctrl.error);
        // a was fetched, yet nothing is moved in after a failure.
        Assert.False(File.Exists(assets + "/bundles/a.bundle"));
    }

    [Fact]
    public void B5_TaskCtrlRunsItsTasksInTurnThenRaisesDo()
    {
        World.Reset();
        string package = Package();
        Put(package, "index.txt", Put(package, "data/a.txt", "a"));
        string[] index = { Put(remote, "data/a.txt", "a2"), Put(remote, "data/c.txt", "c") };
        Put(remote, "index.txt", string.Join("\n", index));
        Put(remote, "modules/extra.txt", "extra");

        GameObject go = new GameObject("Tasks");
        go.SetActive(false);
        // TaskCtrl runs the tasks in list order. The CmdSetActive on the same object then wakes
        // `done`.
        TaskCtrl ctrl = go.AddComponent<TaskCtrl>();
        GameObject done = Step("Done", null);
        go.AddComponent<CmdSetActive>().target = done;
        ctrl.tasks.Add(Step("Export", null).AddComponent<TaskExportAssetsIndexFile>());
        TaskUpdateAssetsFile update = Step("Update", null).AddComponent<TaskUpdateAssetsFile>();
        update.remoteHost = remote;
        // The local asset directory is given as a name, "assets", under the persistent folder.
        update.localAssetDirectory = "assets";
        ctrl.tasks.Add(update);
        // extra.txt exists on the server and absent.txt does not. Task 3 fails, yet `done` still
        // wakes, so a failed task does not stop the run.
        foreach (string path in new[] { "modules/extra.txt", "modules/absent.txt" })
        {
            ModuleFileRemoteUpdate module = Step(path, null).AddComponent<ModuleFileRemoteUpdate>();
            module.remoteURL = remote + "/" + path;
            module.localPath = path;
            ctrl.tasks.Add(module);
        }
        go.SetActive(true);

        Assert.True(PlayerLoop.RunUntil(() => done.activeSelf, 5));
        // The local index is replaced line for line by the server's.
        Assert.Equal(index, File.ReadAllLines(assets + "/index.txt"));
        Assert.Equal("a2", File.ReadAllText(assets + "/data/a.txt"));
        Assert.Equal("c", File.ReadAllText(assets + "/data/c.txt"));
        Assert.Equal("extra", File.ReadAllText(assets + "/modules/extra.txt"));
        Assert.Equal(TaskState.OK, ctrl.tasks[2].state);
        Assert.Equal(TaskState.Fail, ctrl.tasks[3].state);
    }

    [Fact]
    public void B5_AFailedDownloadOrServerIndexIsCountedAndTheIndexIsNotWritten()
    {
        World.Reset();
        // The index lists gone.txt, which is then deleted, so one download in it must fail.
        Put(remote, "index.txt", Put(remote, "data/gone.txt", "gone"));
        File.Delete(remote + "/data/gone.txt");
        // The first host has the index but not the file. The second has no index at all. Both must
        // log a count of one and write no index.
        foreach (string host in new[] { remote, remote + "/absent" })
        {
            TaskUpdateAssetsFile update = Step("Update", null).AddComponent<TaskUpdateAssetsFile>();
            update.remoteHost = host;
            update.localAssetDirectory = "assets";
            update.gameObject.SetActive(true);
            Assert.True(PlayerLoop.RunUntil(() => update.isDone, 5));
            Assert.Contains("失败:1", World.log.ToString());
            Assert.False(File.Exists(assets + "/index.txt"));
            // The log is cleared so the second pass cannot be satisfied by the first pass's
            // message.
            World.log.GetStringBuilder().Clear();
        }
    }

    static string Manifest(string name, params string[] depends)
    {
        // Manifest("ui", "font") writes "name = ui\ndepends = 1\ndepend_0 = font\n" to
        // bundles/ui.txt and returns its index line.
        string text = "name = " + name + "\ndepends = " + depends.Length + "\n";
        for (int i = 0; i < depends.Length; i++)
        {
            text += "depend_" + i + " = " + depends[i] + "\n";
        }
        return Put(remote, "bundles/" + name + ".txt", text);
    }

    [Fact]
    public void B5_BundleProbeKeepsTheWantedBundlesWithTheirDependsAndTheCacheIsFlushedIn()
    {
        World.Reset();
        // Index order: data/a, ui.bundle, ui.txt, font.bundle, font.txt, level.bundle, level.txt.
        string[] index =
        {
            Put(remote, "data/a.txt", "a"),
            Put(remote, "bundles/ui.bundle", "ui"),
            Manifest("ui", "font"),
            Put(remote, "bundles/font.bundle", "font"),
            Manifest("font"),
            Put(remote, "bundles/level.bundle", "level"),
            Manifest("level"),
        };
        Put(remote, "index.txt", string.Join("\n", index));
        // Only ui is wanted. font is not named, so it must come in through ui's depends.
        Put(World.persistent + "/cache", "bundleconfig.txt", "[bundles]\nui = True\nlevel = False\n");

        GameObject go = new GameObject("Indexs");
        go.SetActive(false);
        IndexsDownloadCtrl ctrl = go.AddComponent<IndexsDownloadCtrl>();
        ctrl.host = "file://" + remote;
        ctrl.dependBundles = new List<string>();
        ctrl.downloadBundles = new List<string>();
        ctrl.bundleConfigFilePath = "bundleconfig.txt";
        ctrl.extendPath = "index_ext.txt";
        go.SetActive(true);
        Assert.True(PlayerLoop.RunUntil(() => !go.activeSelf, 2));
        // Trace: ui is wanted, and its manifest adds font after it.
        Assert.Equal(new[] { "ui", "font" }, ctrl.downloadBundles);
        // The kept index has the plain file and the two wanted bundles with their manifests, in
        // server order. level's two lines are dropped.
        string[] wanted = { index[0], index[1], index[2], index[3], index[4] };
        Assert.Equal(wanted, File.ReadAllLines(World.persistent + "/cache/index_ext.txt"));

        // Each wanted file into the cache, its MD5 checked; then the cache is flushed over the assets.
        List<DownloadFile> files = new List<DownloadFile>();
        foreach (string line in wanted)
        {
            string[] field = line.Split(" : ");
            files.Add(new DownloadFile("file://" + remote + "/" + field[0], field[0], field[1]));
        }
        // A file whose MD5 is not the expected one fails its task.
        DownloadFile wrong = new DownloadFile("file://" + remote + "/data/a.txt", "wrong.txt", "0");
        Assert.True(PlayerLoop.RunUntil(() => files.TrueForAll(f => f.state == TaskState.OK) && wrong.state == TaskState.Fail, 2));
        // bundles/ is new to the assets; data/a.txt is overwritten.
        Put(assets, "data/a.txt", "old");
        GameObject flush = new GameObject("Flush");
        flush.SetActive(false);
        // The flush reads the cached index_ext.txt to know which cache files to move over the
        // assets.
        flush.AddComponent<FlushDownloadCacheToAssetsPath>().indexFile = "index_ext.txt";
        flush.SetActive(true);
        Assert.True(PlayerLoop.RunUntil(() => !flush.activeSelf, 2));
        Assert.Equal("ui", File.ReadAllText(assets + "/bundles/ui.bundle"));
        Assert.Equal("a", File.ReadAllText(assets + "/data/a.txt"));
        Assert.False(File.Exists(assets + "/bundles/level.bundle"));

        // The remote index gone: the one cached before is not taken for it, and the probe fails.
        File.Delete(remote + "/index.txt");
        File.Delete(World.persistent + "/cache/index_ext.txt");
        UpdateBundleProbe probe = new UpdateBundleProbe("file://" + remote, new[] { "ui" }, "index_ext.txt");
        Assert.True(PlayerLoop.RunUntil(() => probe.state == TaskState.Fail, 2));
        // The failed probe does not write a new index_ext.txt.
        Assert.False(File.Exists(World.persistent + "/cache/index_ext.txt"));
    }

    [Fact]
    public void B5_ClassicTasksWriteTheirListsAndDownloads()
    {
        World.Reset();
        // The local update.txt names the server. The local bundleconfig turns ui off, while the
        // server's turns it on.
        Put(assets, "update.txt", "[AssetsServer]\nhost = file://" + remote + "\n");
        Put(assets, "index.txt", Put(assets, "data/a.txt", "a"));
        Put(assets, "bundleconfig.txt", "[bundles]\nui = False\n");
        string[] index = { Put(remote, "data/a.txt", "a2"), Manifest("ui", "font"), Manifest("font"), Manifest("level") };
        Put(remote, "index.txt", string.Join("\n", index));
        Put(remote, "bundleconfig.txt", "[bundles]\nui = True\nlevel = False\n");

        GameObject tasks = new GameObject("Classic");
        tasks.SetActive(false);
        // Children run in name order, 1 to 7; each waits until the one before it is done.
        Child(tasks, "1").AddComponent<RemoteHostSetting>();
        Child(tasks, "2").AddComponent<EasyAssets.DownloadToCache>().paths = new[] { "index.txt", "bundleconfig.txt" };
        Child(tasks, "3").AddComponent<CheckAssetsIndexFile>();
        Child(tasks, "4").AddComponent<EasyAssets.DownloadFile>();
        Child(tasks, "5").AddComponent<MergeBundleconfig>();
        Child(tasks, "6").AddComponent<CreateBundleIndexListFile>();
        Child(tasks, "7").AddComponent<CreateCustomAssetsIndexFile>();
        tasks.AddComponent<EasyTaskCtrl>();
        tasks.SetActive(true);
        Assert.True(PlayerLoop.RunUntil(() => !tasks.activeSelf, 5));

        string temp = World.persistent + "/temp/";
        // index_download lists all four server lines: a changed, and the three manifests are new.
        Assert.Equal(index, File.ReadAllLines(temp + "index_download.txt"));
        // Nothing is to be deleted, since the one local file is still on the server.
        Assert.Empty(File.ReadAllLines(temp + "index_delete.txt"));
        Assert.Equal("a2", File.ReadAllText(downloads + "/data/a.txt"));
        // The merged config has ui = True, the server's value over the local False.
        Assert.Contains("ui = True", File.ReadAllText(temp + "real_bundleconfig.txt"));
        // The bundle index keeps only the manifest lines of the server index.
        Assert.Equal(new[] { index[1], index[2], index[3] }, File.ReadAllLines(temp + "index_bundleindex.txt"));
        // bundlelist is ui, then font through ui's depends. level is off.
        Assert.Equal(new[] { "ui", "font" }, File.ReadAllLines(temp + "bundlelist.txt"));
        // The valid index is the plain file plus the manifests of the bundles kept.
        Assert.Equal(new[] { index[0], index[1], index[2] }, File.ReadAllLines(temp + "index_valid.txt"));
    }

    [Fact]
    public void B6_PrefabLoaderClonesByAliasWithTheParentBundleFirstAndCountsReferences()
    {
        World.Reset();
        // Install with no groups gives a config with none enabled, on top of the installed
        // assetinfo.txt.
        Install();
        PutBundles(Bundle("base", "", "Base"), Bundle("hud", "base", "Hud"));
        GameObject go = new GameObject("Assets");
        go.AddComponent<AssetConfig>();
        AssetBundleMngr mngr = go.AddComponent<AssetBundleMngr>();
        GameObject done = Step("Done", null);
        // The chain is BundleData → Prefabs → Done. Each step wakes the next once it has run.
        GameObject loader = Step("Prefabs", done);
        loader.AddComponent<PrefabLoader>().assets = new[] { "Hud", "Base" };
        GameObject data = Step("BundleData", loader);
        data.AddComponent<BundleDataMngr>();
        data.SetActive(true);

        Assert.True(PlayerLoop.RunUntil(() => done.activeSelf, 2));
        GameObject hud = loader.transform.Find("Hud").gameObject;
        Assert.Equal("hud", hud.GetComponent<AssetBundleRef>().bundleName);
        Assert.NotNull(loader.transform.Find("Base"));
        // base counts 2: one for the Base clone and one as hud's parent. hud counts 1.
        Assert.Equal(new[] { "base2", "hud1" }, mngr.m_bundleInstances.ConvertAll(b => b.bundleName + b.refCounter));

        Object.Destroy(hud);
        // Destroy takes effect at the end of a frame, so one frame passes before collection is
        // turned on, and a second frame lets it run.
        PlayerLoop.RunFrames(1);
        mngr.debugCollect = true;
        PlayerLoop.RunFrames(1);
        // With the hud clone gone, its bundle is released and base drops to one reference.
        Assert.Equal(new[] { "base1" }, mngr.m_bundleInstances.ConvertAll(b => b.bundleName + b.refCounter));
    }

    [Fact]
    public void B6_WithoutBundlesTheAliasIsClonedFromTheStaticAssets()
    {
        World.StartGame();
        PrefabLoader loader = new GameObject("Prefabs").AddComponent<PrefabLoader>();
        loader.assets = new[] { "MoneyView" };
        // Two frames give the loader time to clone the asset from the static assets, with no
        // bundles set up.
        PlayerLoop.RunFrames(2);
        Assert.NotNull(loader.transform.Find("MoneyView").GetComponent<MoneyView>());
    }

    [Fact]
    public void B6_AssetLinkLoadsTheBundleAndItsDependsThroughLoaderMngrAndReleasesThem()
    {
        World.Reset();
        // bundles.txt lists the manifest files to read. ui's manifest names one asset, with GUID
        // g-hud and alias Hud, and one depend, font.
        Put(assets, "bundles/bundles.txt", "ui.txt\nfont.txt\n");
        Put(assets, "bundles/ui.txt", "name = ui\nassets = 1\npath_0 = Assets/UI/Hud.prefab\nguid_0 = g-hud\n"
            + "type_0 = UIView\nalias_0 = Hud\ndepends = 1\ndepend_0 = font\n");
        Put(assets, "bundles/font.txt", "name = font\nassets = 0\ndepends = 0\n");
        // The bundle entry is named by the GUID, not the alias.
        PutBundle(assets, "bundles/ui.bundle", ("g-hud.prefab", ""));
        PutBundle(assets, "bundles/font.bundle", ("Font.fontsettings", ""));
        GameObject go = new GameObject("Library");
        go.AddComponent<BundleLibrary>().loadBundleInfoOnAwake = true;
        LoaderMngr loaders = go.AddComponent<LoaderMngr>();
        GameObject link = Step("Link", null);
        AssetLink asset = link.AddComponent<AssetLink>();
        asset.type = AssetType.UIView;
        asset.alias = "Hud";
        link.SetActive(true);

        Assert.True(PlayerLoop.RunUntil(() => link.transform.childCount > 0, 2));
        Assert.Equal("g-hud", link.transform.GetChild(0).GetComponent<AssetRefByBundleLoader>().GUID);
        // font is loaded before ui, and each is held once.
        Assert.Equal(new[] { "font1", "ui1" }, loaders.m_bundles.ConvertAll(b => b.bundleName + b.refCount));

        Object.Destroy(link.transform.GetChild(0).gameObject);
        PlayerLoop.RunFrames(2);
        // Two frames after the clone is destroyed, both bundles are released and the list is
        // empty.
        Assert.Empty(loaders.m_bundles);
    }

    [Fact]
    public void B6_SceneLauncherLoadsTheSharedBundlesThenTheSceneAndHandsBackItsRoot()
    {
        World.Reset();
        string package = Package();
        // Each "guid;path" line in City.txt names a shared bundle at shared/<guid>.unity3d, loaded
        // before the scene.
        Put(package, "scene/City.txt", "g-shared;Assets/Shared/road.mat\n");
        PutBundle(package, "shared/g-shared.unity3d", ("road.mat", ""));
        PutBundle(package, "scene/City.unity3d", ("City.unity", ""));
        GameObject root = null;
        SceneLauncher.Load("City", go => root = go);

        Assert.True(PlayerLoop.RunUntil(() => null != root, 2));
        Assert.Equal("City", root.name);
        // The launcher's helper object named "SceneLauncher:City" no longer exists once the root
        // is handed back.
        Assert.Null(GameObject.Find("SceneLauncher:City"));
    }
}
