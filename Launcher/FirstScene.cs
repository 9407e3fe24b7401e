using System;
using System.Collections.Generic;
using UnityEngine;
using static Views;

/// <summary>
/// The host's part of the first scene, which is not in the repository: the GameObjects whose
/// components start the game and run it, wired as the scene would wire them. Each boot step ends
/// with SendMessage("Do"), and the commands beside it start the next step; the last one wakes the
/// game's objects, and on their first frame AssetLoadCompleted goes to the UI. The views, levels,
/// streets and role models are prefabs that are missing here: Views.cs builds the views, this file
/// the scene and the run's prefabs, all in the stand-in's Resources ("StaticAssets", where
/// ResourceLoader finds them by alias). Physics answers "no hit", so there is no ground under the
/// player: its fall line (TerrainGravity.checkFallY) is put out of reach, or every run would end in
/// a fall at once.
/// </summary>
public static class FirstScene
{
    public static void Build()
    {
        GameObject assets = Views.Build();
        BuildLevels(assets);
        BuildRoles(assets);
        Views.List();
        roots = new List<GameObject>();

        GameObject ui = new GameObject("UI Root");
        UIViewCtrl viewCtrl = ui.AddComponent<UIViewCtrl>();
        viewCtrl.m_mainLayer = Child(ui, "Main").AddComponent<UIViewLayer>();
        viewCtrl.m_topLayer = Child(ui, "Top").AddComponent<UIViewLayer>();
        viewCtrl.m_bottomLayer = Child(ui, "Bottom").AddComponent<UIViewLayer>();

        UIAssetLoading loading = ui.AddComponent<UIAssetLoading>();
        loading.uiroot = Child(ui, "Loading");
        loading.blackScreen = Child(loading.uiroot, "BlackScreen");
        loading.blackBgSprite = loading.blackScreen.AddComponent<UISprite>();
        TweenAlpha fade = loading.blackScreen.AddComponent<TweenAlpha>();
        fade.enabled = false;
        fade.eventReceiver = ui;
        fade.callWhenFinished = "TweenAlphaFinished";
        loading.uiLoading = Child(loading.uiroot, "UILoading");

        ui.AddComponent<UINetMsg>();
        PopWindowMngr pop = ui.AddComponent<PopWindowMngr>();
        pop.UIViewShowQueue = new List<UIViewId> { UIViewId.UILogonAward, UIViewId.UISystemNotice };

        // The rest sleeps until the boot steps are done: the user reads the exported files.
        GameObject game = Root("Game");
        game.AddComponent<AssetBundleMngr>();
        game.AddComponent<BundleLibrary>();
        game.AddComponent<NetWork.GSNet>();
        game.AddComponent<User>();
        game.AddComponent<AchieveMngr>();
        game.AddComponent<GameAchievement>();
        GameObject states = Child(game, "StateGroup");
        foreach (string state in Enum.GetNames(typeof(GameState)))
        {
            Child(states, state).SetActive(false);
        }
        states.transform.Find("Menu").gameObject.AddComponent<StateGameMenu>();
        states.transform.Find("Run").gameObject.AddComponent<StateGameRun>();
        states.transform.Find("Failed").gameObject.AddComponent<StateGameFailed>();
        states.transform.Find("Finish").gameObject.AddComponent<StateGameFinish>();
        game.AddComponent<Game>().stateGroup = states.AddComponent<StateGroup>();

        BuildCommonUI();
        Root("Score").AddComponent<GameScore>();
        Root("Gold").AddComponent<GoldMngr>().reward = new GoldMngr.RewardLevel[0];
        Root("Effects").AddComponent<PlayerEffectMngr>();
        Root("TimeScale").AddComponent<CalcTimeScale>();
        GameObject quests = Root("Quests");
        quests.AddComponent<QuestManager>();
        quests.AddComponent<GameQuest>();
        BuildGuide();
        BuildAudio();

        GameObject skills = Root("SkillMngr");
        skills.AddComponent<SkillMngr>();
        Child(skills, DataSource.SkillName.Rush.ToString()).AddComponent<CmdPlayerRush>().forwardSpeed = 5;
        Child(skills, DataSource.SkillName.DoubleGold.ToString()).AddComponent<CmdDoubleMoney>();

        BuildNavigation();
        BuildRunner();

        GameObject camera = Root("Camera");
        camera.AddComponent<CameraCtrl>().anim = camera.AddComponent<Animator>();
        camera.AddComponent<CameraMotionController>();

        Root("LevelMngr").AddComponent<LevelMngr>().firstGameLevelId = LevelID.Level01;

        // Raised on its first frame, once the game objects have started.
        GameObject loaded = Root("Loaded");
        loaded.AddComponent<EventStart>();
        CmdSendMessage completed = loaded.AddComponent<CmdSendMessage>();
        completed.target = ui.name;
        completed.message = "AssetLoadCompleted";

        GameObject update = Step("AssetUpdate", null);
        update.AddComponent<AssetUpdate>();
        foreach (GameObject root in roots)
        {
            update.AddComponent<CmdSetActive>().target = root;
        }
        GameObject config = Step("AssetConfig", update);
        config.AddComponent<AssetConfig>();
        GameObject info = Step("AssetInfoList", config);
        info.AddComponent<AssetInfoList>();
        GameObject export = Step("ExportAssets", info);
        export.AddComponent<ExportAssets>();
        export.SetActive(true);
    }

    /// <summary>
    /// The login button of the login view.
    /// </summary>
    public static bool PressLogin()
    {
        UILogin login = UnityEngine.Object.FindObjectOfType<UILogin>();
        if (null == login)
        {
            return false;
        }
        login.LoginNormal();
        return true;
    }

    static List<GameObject> roots;

    /// <summary>
    /// A scene object, asleep until the boot steps wake it.
    /// </summary>
    static GameObject Root(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// A boot step: inactive until the step before it sends "Do".
    /// </summary>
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
    /// The objects of the UI that are always there: the message box (found by its name), the
    /// toasts, the payment manager, the back key, the share SDK's receiver, the GM console and the
    /// update progress.
    /// </summary>
    static void BuildCommonUI()
    {
        GameObject common = Root("UI Common");
        common.AddComponent<ChargeMngr>();
        common.AddComponent<KeyListener>();
        Views.MessageBox(Child(common, "comMessageBox"));
        Views.Toast(Child(common, "MsgPop"));
        Views.ShareSdk(Child(common, "Share"));
        Views.GM(Child(common, "ClientGM"));
        Views.UpdateProgress(Child(common, "UpdateAssetsView"));
    }

    static void BuildGuide()
    {
        GameObject guide = Root("Guide");
        GuideCtrl guideCtrl = guide.AddComponent<GuideCtrl>();
        guideCtrl.library = guide.AddComponent<GuideLibrary>();
        guideCtrl.library.guides = new GuideDefine[0];
        guideCtrl.flags = guide.AddComponent<GuideFlags>();
        guideCtrl.activate = Child(guide, "Activate").AddComponent<GuideActivate>();
        guideCtrl.activate.library = guideCtrl.library;
        Child(guide, "GuideDB").AddComponent<GuideDB>();
        Child(guide, "GuideViews").AddComponent<GuideViewCtrl>();
    }

    static void BuildAudio()
    {
        GameObject audio = Root("Audio");
        audio.AddComponent<AudioMngr>();
        audio.AddComponent<BGMLogic>();
        BGMMngr bgm = audio.AddComponent<BGMMngr>();
        bgm.source = audio.AddComponent<AudioSource>();
        foreach (BGMIndex index in new[] { BGMIndex.MainUI, BGMIndex.Level01 })
        {
            Playlist playlist = Child(audio, index.ToString()).AddComponent<Playlist>();
            playlist.m_clipList = new[] { new Playlist.AudioInfo { clip = new AudioClip { name = "BGM_" + index } } };
        }
    }

    /// <summary>
    /// The page tree: every page the code opens, each listing the views (aliases) it shows.
    /// </summary>
    static void BuildNavigation()
    {
        GameObject navigation = Root("Navigation");
        UINavigationPage root = Page(navigation, "Root", "MainPropertyView", "MainRoleSelectView", "MoneyView", "ExpView");
        Set(navigation.AddComponent<UINavigation>(), "root", root);
        Page(root, "shop", "CommonBgView", "MoneyView", "shop_ui");
        Page(root, "treasure", "CommonBgView", "MoneyView", "treasure_ui");
        UINavigationPage pvp = Page(root, "pvp", "CommonBgView", "competition_ui");
        UINavigationPage detail = Page(pvp, "pvp_detail", "CommonBgView", "competitiondetail_ui");
        Page(pvp, "pvp_rank", "CommonBgView", "competition_rank_ui");
        Page(detail, "pvp_rank", "CommonBgView", "competition_rank_ui");
        Page(root, "mail", "CommonBgView", "mail_ui");
        UINavigationPage setting = Page(root, "Setting", "CommonBgView", "SettingView");
        Page(setting, "SettingShare", "CommonBgView", "SettingShareInfo");
        Page(root, "Quest", "CommonBgView", "ExpView", "QuestView");
        Page(root, "Achievement", "CommonBgView", "AchievementView");
        Page(root, "SceneChange", "CommonBgView", "MoneyView", "SelectScene");
        Page(root, "SelectItem", "MoneyView", "ItemSelectView");
        Page(root, "BeginRunning", "BeginRunning");
        Page(root, "Running", "RunningView");
        Page(root, "Pause", "PauseView");
        Page(root, "Dead", "DeadView");
        Page(root, "LevelBox");
        Page(Page(root, "Summary", "SummeryView"), "SummaryShare", "ShareSummaryInfo");
    }

    static UINavigationPage Page(GameObject parent, string name, params string[] views)
    {
        UINavigationPage page = Child(parent, name).AddComponent<UINavigationPage>();
        page.views = views;
        return page;
    }

    static UINavigationPage Page(UINavigationPage parent, string name, params string[] views)
    {
        return Page(parent.gameObject, name, views);
    }

    /// <summary>
    /// One straight street of blank art, and a level per LevelID whose map draws it from every pool.
    /// </summary>
    static void BuildLevels(GameObject assets)
    {
        Child(assets, "GoldPower");
        GameObject streetPrefab = Child(assets, "Street");
        Street street = streetPrefab.AddComponent<Street>();
        street.main = Child(streetPrefab, "Main").AddComponent<CurvySpline>();
        street.main.stageWidth = 2;
        street.artRT = Child(assets, "StreetArt");
        Child(street.main.gameObject, "P0").AddComponent<CurvySplineSegment>();
        Child(street.main.gameObject, "P1").AddComponent<CurvySplineSegment>().transform.localPosition = new Vector3(0, 0, 50);

        foreach (LevelID id in new[] { LevelID.Level01, LevelID.Level02, LevelID.Level03, LevelID.Level04 })
        {
            GameObject level = Child(assets, id.ToString());
            CityMapCtrl mapCtrl = Child(level, "Map").AddComponent<CityMapCtrl>();
            Set(level.AddComponent<Level>(), "m_mapCtrl", mapCtrl);
            CityMapList list = Child(mapCtrl.gameObject, "List").AddComponent<CityMapList>();
            list.table = new[] { street };
            CityMapPool pool = Child(mapCtrl.gameObject, "Pool").AddComponent<CityMapPool>();
            pool.table = new[] { list };
            mapCtrl.map = mapCtrl.gameObject.AddComponent<CityMap>();
            mapCtrl.map.start = pool;
            mapCtrl.map.resumeStart = pool;
            mapCtrl.map.normals = new[] { pool };
        }
    }

    /// <summary>
    /// The role models, blank art with their animator: the default one in Resources, each role's by
    /// its id; the first role carries its voices.
    /// </summary>
    static void BuildRoles(GameObject assets)
    {
        GameObject role = new GameObject("RoleDefault");
        role.AddComponent<Animator>();
        Resources.Add("Role/RoleDefault", role);
        foreach (string id in new[] { "Role01", "Role02" })
        {
            Child(assets, id).AddComponent<Animator>();
        }
        RoleSoundController.Node money = new RoleSoundController.Node { type = RoleSoundType.MoneySpeaking, clips = new[] { new AudioClip { name = "money" } } };
        assets.transform.Find("Role01").gameObject.AddComponent<RoleSoundController>().soundTable = new[] { money };
    }

    /// <summary>
    /// The street manager, the cat that follows the streets, and the player with its state group,
    /// motion and terrain walker; the role model is loaded by alias.
    /// </summary>
    static void BuildRunner()
    {
        GameObject streets = Root("StreetMngr");
        streets.AddComponent<StreetMngr>().queue = streets.AddComponent<StreetQueue>();

        GameObject cat = Root("Cat");
        cat.AddComponent<Cat>();
        Child(cat, "Stage").AddComponent<CatStage>();

        GameObject go = Root("Player");
        go.tag = "Player";
        Player player = go.AddComponent<Player>();
        Set(player, "normalCollider", go.AddComponent<CapsuleCollider>());
        Set(player, "wallowCollider", go.AddComponent<CapsuleCollider>());
        Set(player, "m_motion", go.AddComponent<CharacterMotion>());
        GameObject states = Child(go, "States");
        Set(player, "playerStateCtrl", states.AddComponent<StateGroup>());
        Child(states, RoleState.Run.ToString()).AddComponent<PlayerStateRun>();
        Child(states, RoleState.Stand.ToString()).AddComponent<PlayerStateStand>();
        Child(states, RoleState.Fail.ToString()).AddComponent<PlayerStateFail>();
        Child(states, RoleState.Wallow.ToString()).AddComponent<PlayerStateWallow>();
        Child(states, RoleState.Fly.ToString()).AddComponent<PlayerStateFly>();
        Child(states, RoleState.RisingFly.ToString()).AddComponent<PlayerStateRisingFly>();
        foreach (Transform state in states.transform)
        {
            state.gameObject.SetActive(false);
        }
        GameObject terrain = Child(go, "Terrain");
        terrain.AddComponent<TerrainWalker>().useCat = true;
        terrain.AddComponent<TerrainGravity>().checkFallY = float.MinValue;
        terrain.AddComponent<TerrainMotion>();
        terrain.AddComponent<TerrainRaycast>();
    }
}
