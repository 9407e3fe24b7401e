using System.IO;
using System.IO.Compression;
using System.Text.RegularExpressions;
using EasyAssets;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs B1–B6: asset export, update and loading. A folder under the persistent one plays the
/// asset server (a host without "://" is read as a file: URL); each test writes what its job reads.
/// </summary>
public class AssetTests
{
    static readonly string remote = World.persistent + "/remote";
    static readonly string assets = World.persistent + "/assets";
    static readonly string downloads = World.persistent + "/cache/downloads";

    /// <summary>
    /// Writes a file (folders made) and gives its index line "path : md5 : size" relative to root.
    /// </summary>
    static string Put(string root, string path, string text)
    {
        string file = root + "/" + path;
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
        return path + " : " + MD5.ComputeFromFile(file) + " : " + text.Length;
    }

    /// <summary>
    /// A stand-in asset bundle: a zip whose entries are (name, text) pairs.
    /// </summary>
    static void PutBundle(string file, params (string name, string text)[] entries)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (ZipArchive zip = ZipFile.Open(file, ZipArchiveMode.Create))
        {
            foreach (var entry in entries)
            {
                using (StreamWriter writer = new StreamWriter(zip.CreateEntry(entry.name).Open()))
                {
                    writer.Write(entry.text);
                }
            }
        }
    }

    static GameObject Step(string name, GameObject next)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (null != next)
        {
            go.AddComponent<CmdSetActive>().target = next;
        }
        return go;
    }

    /// <summary>
    /// The boot steps as the first scene chains them (ExportAssets → AssetInfoList → AssetConfig →
    /// AssetUpdate, each "Do" waking the next), with downloads enabled; runs until the last "Do".
    /// </summary>
    static AssetUpdate Boot(int retries = 3)
    {
        GameObject done = Step("Done", null);
        GameObject step = Step("AssetUpdate", done);
        AssetUpdate update = step.AddComponent<AssetUpdate>();
        update.enableAssetDownload = true;
        update.downloadErrorRetryCount = retries;
        step = Step("AssetConfig", step);
        step.AddComponent<AssetConfig>();
        step = Step("AssetInfoList", step);
        step.AddComponent<AssetInfoList>();
        step = Step("ExportAssets", step);
        step.AddComponent<ExportAssets>();
        step.SetActive(true);
        Assert.True(PlayerLoop.RunUntil(() => done.activeSelf, 10));
        return update;
    }

    /// <summary>
    /// An installed game (assetinfo.txt in place, so no first-run export) whose assetconfig.txt
    /// uses bundles from the remote folder with the given groups enabled.
    /// </summary>
    static void Install(params AssetGroup[] groups)
    {
        Directory.CreateDirectory(assets);
        File.Copy(World.streaming + "/assetinfo.txt", assets + "/assetinfo.txt");
        Config(groups);
    }

    static void Config(params AssetGroup[] groups)
    {
        AssetConfigData data = new AssetConfigData { downloadServerUrl = remote };
        foreach (AssetGroup group in groups)
        {
            data.SetEnable(group, true);
        }
        File.WriteAllText(assets + "/" + AssetConfig.filePath, data.ToJson());
    }

    /// <summary>
    /// The server's Android/assetinfo.txt: the shipped list plus the given files (text = path).
    /// </summary>
    static void RemoteInfo(params (string path, AssetGroup group)[] files)
    {
        string root = remote + "/Android";
        AssetFileData data = AssetFileData.LoadJson(File.ReadAllText(World.streaming + "/assetinfo.txt"));
        foreach (var file in files)
        {
            string[] line = Put(root, file.path, file.path).Split(" : ");
            data.fileInfos.Add(new AssetFileData.FileInfo { filePath = file.path, md5Code = line[1], fileLength = int.Parse(line[2]), assetGroup = file.group });
        }
        Put(root, AssetInfoList.filePath, data.ToJson());
    }

    [Fact]
    public void B1_FirstRunExportsThenChangedFilesOfEnabledGroupsAreDownloadedAndMovedIn()
    {
        World.Reset();
        Assert.Equal(AssetUpdate.Result.OK, Boot().downloadResult);
        Assert.Equal(File.ReadAllText(World.streaming + "/data/item.xml"), File.ReadAllText(assets + "/data/item.xml"));

        // The next start, once the config names a server and a group.
        Config(AssetGroup.Level01);
        RemoteInfo(("bundles/level01.assetBundle", AssetGroup.Level01), ("bundles/level02.assetBundle", AssetGroup.Level02));
        PlayerLoop.Reset();
        Assert.Equal(AssetUpdate.Result.OK, Boot().downloadResult);
        Assert.Equal("bundles/level01.assetBundle", File.ReadAllText(assets + "/bundles/level01.assetBundle"));
        Assert.False(File.Exists(downloads + "/bundles/level01.assetBundle"));
        Assert.False(File.Exists(assets + "/bundles/level02.assetBundle"));
    }

    [Fact]
    public void B1_AMissingRemoteFileFailsAfterTheRetriesAndNothingIsMovedIn()
    {
        World.Reset();
        Install(AssetGroup.Level01);
        RemoteInfo(("bundles/a.assetBundle", AssetGroup.Level01), ("bundles/b.assetBundle", AssetGroup.Level01));
        File.Delete(remote + "/Android/bundles/b.assetBundle");

        Assert.Equal(AssetUpdate.Result.Fail, Boot(2).downloadResult);
        Assert.Equal(2, Regex.Matches(World.log.ToString(), "Download failed").Count);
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
            PutBundle(assets + "/bundles/" + bundle.name + ".assetBundle", (Path.GetFileName(bundle.includs[0]), ""));
        }
        PutBundle(assets + "/bundles/BM.data", ("BundleData.txt", LitJson.JsonMapper.ToJson(bundles)));
    }

    static BundleData Bundle(string name, string parent, string alias)
    {
        BundleData data = new BundleData { name = name, parent = parent };
        data.includs.Add("Assets/Prefabs/" + alias + ".prefab");
        data.includeGUIDs.Add("guid-" + alias);
        data.guidToAlias["guid-" + alias] = alias;
        return data;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void B2_LevelCardDownloadsItsGroupShowsTheLoadingViewThenSuccess()
    {
        World.Reset();
        Install();
        RemoteInfo(("bundles/level02.assetBundle", AssetGroup.Level02));
        PutBundles(Bundle("ui", "", UIViewId.UINetLoading.ToString()));
        Boot();
        GameObject ui = new GameObject("UI");
        ui.AddComponent<UIViewCtrl>().m_topLayer = Child(ui, "Top").AddComponent<UIViewLayer>();
        ui.AddComponent<AssetBundleMngr>();
        ui.AddComponent<BundleDataMngr>();
        ui.AddComponent<NetWork.GSNet>();
        ui.AddComponent<User>();
        SceneInfo card = Child(ui, "Level02").AddComponent<SceneInfo>();
        card.sceneTex = card.gameObject.AddComponent<UITexture>();
        card.nameLabel = card.gameObject.AddComponent<UILabel>();
        card.downloadProcessSprite = card.gameObject.AddComponent<UISprite>();
        card.lockObj = Child(card.gameObject, "Lock");
        card.changeObj = Child(card.gameObject, "Change");
        card.downloadObj = Child(card.gameObject, "Download");
        PlayerLoop.RunFrames(2);

        card.SetSceneInfo(DataSource.CDataMngr.GetLevelDataByName("Level02"));
        Assert.True(card.downloadObj.activeSelf);
        card.OnClick();
        Assert.True(PlayerLoop.RunUntil(() => card.downloadProcessSprite.fillAmount == 1, 5));
        string log = World.log.ToString();
        Assert.Contains("-------->Open UI:UINetLoading", log);
        Assert.Contains("-------->Close UI:UINetLoading", log);
        Assert.Contains("sceneinfo download success=True", log);
        Assert.True(File.Exists(assets + "/bundles/level02.assetBundle"));
        Assert.Contains("\"has\": true", File.ReadAllText(assets + "/" + AssetConfig.filePath));
        File.WriteAllText("/tmp/i6.log", World.log.ToString());
    }

    // The mended path: with downloads off the view's update ends (Fail) instead of spinning.
    [Fact]
    public void B2_UpdateViewEndsWhenDownloadsAreOff()
    {
        World.Reset();
        Install();
        GameObject go = new GameObject("Update");
        go.AddComponent<AssetConfig>();
        go.AddComponent<AssetUpdate>();
        UpdateAssetsView view = go.AddComponent<UpdateAssetsView>();
        view.panel = go.AddComponent<UIPanel>();
        view.bar = go.AddComponent<UpdateAssetsBarCtrl>();
        view.bar.progress = 0;
        Assert.True(PlayerLoop.RunUntil(() => !view.enabled, 2));
        Assert.Equal(1, view.bar.progress);
        Assert.Equal(AssetUpdate.Result.Fail, AssetUpdate.main.downloadResult);
    }
}
