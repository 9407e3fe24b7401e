using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using static World;

/// <summary>
/// The run's world, which the game keeps in scene data and prefabs that are not in the repository,
/// built from the project's own components with their fields set as the prefabs would set them.
/// Prefabs (views, levels, the street, the role model) sit in the stand-in's Resources under
/// "StaticAssets", where the game's ResourceLoader finds them by alias; a view no job needs is a
/// blank placeholder. Physics answers "no hit", so there is no ground under the player: its fall
/// line (TerrainGravity.checkFallY) is put out of reach, or every run would end in a fall at once.
/// </summary>
public static class RunWorld
{
    public static GameObject assets;
    static List<GameObject> roots;

    /// <summary>
    /// The menu of a new user: every object of the run, up to the loaded level and the home view.
    /// </summary>
    public static void Build()
    {
        roots = new List<GameObject>();
        assets = new GameObject("StaticAssets");
        Resources.Add("StaticAssets", assets);
        foreach (string view in Enum.GetNames(typeof(UIViewId)))
        {
            Child(assets, view);
        }

        GameObject ui = Root("UI Root");
        UIViewCtrl viewCtrl = ui.AddComponent<UIViewCtrl>();
        viewCtrl.m_mainLayer = Child(ui, "Main").AddComponent<UIViewLayer>();
        viewCtrl.m_topLayer = Child(ui, "Top").AddComponent<UIViewLayer>();
        viewCtrl.m_bottomLayer = Child(ui, "Bottom").AddComponent<UIViewLayer>();
        ui.AddComponent<ChargeMngr>();
        ui.AddComponent<KeyListener>();

        GameObject game = Root("Game");
        game.AddComponent<AssetBundleMngr>();
        game.AddComponent<NetWork.GSNet>();
        game.AddComponent<User>();
        game.AddComponent<AchieveMngr>();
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
        Root("Score").AddComponent<GameScore>();
        Root("Gold").AddComponent<GoldMngr>().reward = new GoldMngr.RewardLevel[0];
        Prefab("GoldPower");
        Root("Effects").AddComponent<PlayerEffectMngr>();
        Root("TimeScale").AddComponent<CalcTimeScale>();
        Root("Quests").AddComponent<QuestManager>();

        GameObject guide = Root("Guide");
        GuideCtrl guideCtrl = guide.AddComponent<GuideCtrl>();
        guideCtrl.library = guide.AddComponent<GuideLibrary>();
        guideCtrl.library.guides = new GuideDefine[0];
        guideCtrl.flags = guide.AddComponent<GuideFlags>();
        guideCtrl.activate = Child(guide, "Activate").AddComponent<GuideActivate>();
        guideCtrl.activate.library = guideCtrl.library;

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

        GameObject skills = Root("SkillMngr");
        skills.AddComponent<SkillMngr>();
        Child(skills, DataSource.SkillName.Rush.ToString()).AddComponent<CmdPlayerRush>().forwardSpeed = 5;
        Child(skills, DataSource.SkillName.DoubleGold.ToString()).AddComponent<CmdDoubleMoney>();

        BuildNavigation();
        BuildLevels();
        BuildRunner();

        GameObject camera = Root("Camera");
        camera.AddComponent<CameraCtrl>().anim = camera.AddComponent<Animator>();
        camera.AddComponent<CameraMotionController>();

        Root("LevelMngr").AddComponent<LevelMngr>().firstGameLevelId = LevelID.Level01;

        AssetStaticList list = assets.AddComponent<AssetStaticList>();
        list.assets = new UnityEngine.Object[assets.transform.childCount];
        for (int i = 0; i < list.assets.Length; i++)
        {
            list.assets[i] = assets.transform.GetChild(i).gameObject;
        }

        // The boot steps of the first scene: the shipped files are exported, the asset config is
        // read, and "Do" wakes the world.
        GameObject config = new GameObject("AssetConfig");
        config.SetActive(false);
        config.AddComponent<AssetConfig>();
        foreach (GameObject root in roots)
        {
            config.AddComponent<CmdSetActive>().target = root;
        }
        GameObject export = new GameObject("ExportAssets");
        export.AddComponent<ExportAssets>();
        export.AddComponent<CmdSetActive>().target = config;
    }

    /// <summary>
    /// The pages the run opens, each with the view the job needs (or none).
    /// </summary>
    static void BuildNavigation()
    {
        GameObject navigation = Root("Navigation");
        UINavigationPage root = Page(navigation, "Root", "MainPropertyView");
        Set(navigation.AddComponent<UINavigation>(), "root", root);
        Page(root.gameObject, "SelectItem", "ItemSelectView");
        Page(root.gameObject, "BeginRunning", "BeginRunning");
        Page(root.gameObject, "Running", "RunningView");
        Page(root.gameObject, "Pause", "PauseView");
        Page(root.gameObject, "Dead", "DeadView");
        Page(root.gameObject, "LevelBox");
        Page(root.gameObject, "Summary", "SummeryView");
        Page(root.gameObject, "SceneChange", "SelectScene");

        MainPropertyView home = Prefab("MainPropertyView").AddComponent<MainPropertyView>();
        home.scoreLabel = Label(home.gameObject, "Score");
        home.sceneNameLabel = Label(home.gameObject, "SceneName");
        home.startObj = Child(home.gameObject, "Start");
        home.topObj = Child(home.gameObject, "Top");
        home.bottomObj = Child(home.gameObject, "Bottom");
        home.newMenuObj = Child(home.gameObject, "NewMenu");
        home.hasAchievementRewardObj = Child(home.gameObject, "AchievementReward");
        home.indicateShopObj = Child(home.gameObject, "Shop");
        home.indicateTreasureObj = Child(home.gameObject, "Treasure");
        home.newMailObj = Child(home.gameObject, "Mail");
        home.newMenuObj.AddComponent<TweenPosition>().enabled = false;
        home.bottomObj.AddComponent<TweenPosition>().enabled = false;
        TweenPosition top = home.topObj.AddComponent<TweenPosition>();
        top.enabled = false;
        top.duration = 0.3f;
        top.eventReceiver = home.gameObject;
        top.callWhenFinished = "DisappearTweenFinished";

        ItemSelectView select = Prefab("ItemSelectView").AddComponent<ItemSelectView>();
        select.itemParent = Child(select.gameObject, "Items");
        select.itemParent.AddComponent<UIGrid>();
        StartSelectItemUnit unit = Child(select.gameObject, "ItemUnit").AddComponent<StartSelectItemUnit>();
        unit.iconTex = Texture(unit.gameObject, "Icon");
        unit.nameLabel = Label(unit.gameObject, "Name");
        unit.costLabel = Label(unit.gameObject, "Cost");
        unit.selectedObj = Child(unit.gameObject, "Selected");
        unit.gameObject.SetActive(false);
        select.itemPrefab = unit.gameObject;

        // The start of the run proper: the skills picked are paid and cast, and a second later
        // the running page comes up.
        GameObject begin = Prefab("BeginRunning");
        begin.AddComponent<EventStart>();
        begin.AddComponent<CmdSkillFlush>();
        CmdNavigationOpen running = begin.AddComponent<CmdNavigationOpen>();
        running.pageName = "/Running";
        running.delay = 1;

        // The running page: score, gold and grade, the swipe area and the buttons.
        RunningView view = Prefab("RunningView").AddComponent<RunningView>();
        view.scoreLabel = Label(view.gameObject, "Score");
        view.scoreLabel.gameObject.AddComponent<TweenScale>().enabled = false;
        view.goldLabel = Label(view.gameObject, "Gold");
        view.goldLabel.gameObject.AddComponent<TweenScale>().enabled = false;
        view.gradeSprite = Child(view.gameObject, "Grade").AddComponent<UISprite>();
        view.effectLink = Child(view.gameObject, "GradeEffect").AddComponent<PrefabLink>();
        view.effectLink.loadMode = PrefabLink.LoadMode.None;
        view.pauseObj = Child(view.gameObject, "Pause");
        view.dragObj = Child(view.gameObject, "Drag");
        TestHand hand = view.dragObj.AddComponent<TestHand>();
        hand.dragTarget = view.dragObj;
        hand.passGuideMoveLeft = GuideNext(view.dragObj, GuideID.MoveLeft);
        hand.passGuideMoveRight = GuideNext(view.dragObj, GuideID.MoveRight);
        hand.passGuideMoveJump = GuideNext(view.dragObj, GuideID.MoveJump);
        hand.passGuideMoveWallow = GuideNext(view.dragObj, GuideID.MoveWallow);
        RunUI buttons = view.gameObject.AddComponent<RunUI>();
        buttons.scoreLabel = Label(view.gameObject, "FinalScore");

        PauseView pause = Prefab("PauseView").AddComponent<PauseView>();
        pause.countDownLabel = Label(pause.gameObject, "CountDown");
        pause.menuGO = Child(pause.gameObject, "Menu");
        pause.runDistanceLabel = Label(pause.gameObject, "Distance");
        pause.goldLabel = Label(pause.gameObject, "Gold");
        pause.scoreLabel = Label(pause.gameObject, "Score");

        DeadView dead = Prefab("DeadView").AddComponent<DeadView>();
        dead.leftTimeLabel = Label(dead.gameObject, "LeftTime");
        dead.costValueLabel = Label(dead.gameObject, "Cost");
        dead.DescLabel = Label(dead.gameObject, "Desc");
        dead.costIconTex = Texture(dead.gameObject, "CostIcon");

        LevelBoxView box = assets.transform.Find(UIViewId.UILevelBox.ToString()).gameObject.AddComponent<LevelBoxView>();
        box.descLabel = Label(box.gameObject, "Desc");
        box.boxSprite = Child(box.gameObject, "Box").AddComponent<UISprite>();
        box.consumeObj = Child(box.gameObject, "Consume");
        box.consumeIconTexture = Texture(box.consumeObj, "Icon");
        box.consumeCountLabel = Label(box.consumeObj, "Count");
        box.lockObj = Child(box.gameObject, "Lock");
        box.freeOpenObj = Child(box.gameObject, "FreeOpen");
        box.arrLevelBoxObj = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            LevelBoxElement element = Child(box.gameObject, "Box" + i).AddComponent<LevelBoxElement>();
            element.rewardIconTexture = Texture(element.gameObject, "Icon");
            element.rewardCountLabel = Label(element.gameObject, "Count");
            element.rewardObj = Child(element.gameObject, "Reward");
            element.rewardObj.SetActive(false);
            element.unknowObj = Child(element.gameObject, "Unknown");
            box.arrLevelBoxObj[i] = element.gameObject;
        }

        BuildSceneSelect();

        SummeryView summary = Prefab("SummeryView").AddComponent<SummeryView>();
        summary.scoreLabel = Label(summary.gameObject, "Score");
        summary.distanceLabel = Label(summary.gameObject, "Distance");
        summary.goldLabel = Label(summary.gameObject, "Gold");
        summary.expLabel = Label(summary.gameObject, "Exp");
        summary.bestObj = Child(summary.gameObject, "Best");
    }

    /// <summary>
    /// The level carousel: a card per level (loaded into its slot), page dots, the level's award
    /// items and the quest list.
    /// </summary>
    static void BuildSceneSelect()
    {
        SceneInfo card = Prefab("SceneCard").AddComponent<SceneInfo>();
        card.lockObj = Child(card.gameObject, "Lock");
        card.lockTextLabel = Label(card.lockObj, "Cost");
        card.lockMoneyTex = Texture(card.lockObj, "Money");
        card.changeObj = Child(card.gameObject, "Change");
        card.changeTextLabel = Label(card.changeObj, "Cost");
        card.changeMoneyTex = Texture(card.changeObj, "Money");
        card.downloadObj = Child(card.gameObject, "Download");
        card.downloadProcessSprite = card.downloadObj.AddComponent<UISprite>();
        card.currentObj = Child(card.gameObject, "Current");
        card.sceneTex = Texture(card.gameObject, "Picture");
        card.nameLabel = Label(card.gameObject, "Name");

        SelectScene select = Prefab("SelectScene").AddComponent<SelectScene>();
        select.scenePrefab = Child(select.gameObject, "Slot");
        select.scenePrefab.SetActive(false);
        PrefabLink link = select.scenePrefab.AddComponent<PrefabLink>();
        link.loadMode = PrefabLink.LoadMode.None;
        Set(link, "prefab", card.gameObject);
        select.sceneParent = Child(select.gameObject, "Cards");
        select.sceneParent.AddComponent<UIGrid>();
        select.dotIns = Child(select.gameObject, "Dot").AddComponent<UISprite>();
        select.dotIns.gameObject.SetActive(false);
        select.dotParent = Child(select.gameObject, "Dots");
        select.dotParent.AddComponent<UIGrid>();
        select.highlightDot = Child(select.gameObject, "Highlight");
        select.arrItem = new GameObject[3];
        for (int i = 0; i < select.arrItem.Length; i++)
        {
            ItemInfo item = Child(select.gameObject, "Award" + i).AddComponent<ItemInfo>();
            item.nameLabel = Label(item.gameObject, "Name");
            item.iconTexture = Texture(item.gameObject, "Icon");
            select.arrItem[i] = item.gameObject;
        }
        select.questItem = new GameObject[4];
        for (int i = 0; i < select.questItem.Length; i++)
        {
            QuestItemView quest = Child(select.gameObject, "Quest" + i).AddComponent<QuestItemView>();
            quest.textLabel = Label(quest.gameObject, "Text");
            quest.expLabel = Label(quest.gameObject, "Exp");
            quest.costLabel = Label(quest.gameObject, "Cost");
            quest.costTex = Texture(quest.gameObject, "CostIcon");
            quest.completeFlag = Child(quest.gameObject, "Complete");
            quest.processSprite = Child(quest.gameObject, "Process").AddComponent<UISprite>();
            quest.completeBTObj = Child(quest.gameObject, "CompleteButton");
            select.questItem[i] = quest.gameObject;
        }
    }

    /// <summary>
    /// One straight street, and a level per LevelID whose map draws it from every pool.
    /// </summary>
    static void BuildLevels()
    {
        GameObject streetPrefab = Prefab("Street");
        Street street = streetPrefab.AddComponent<Street>();
        street.main = Child(streetPrefab, "Main").AddComponent<CurvySpline>();
        street.main.stageWidth = 2;
        street.artRT = Prefab("StreetArt");
        Child(street.main.gameObject, "P0").AddComponent<CurvySplineSegment>();
        Child(street.main.gameObject, "P1").AddComponent<CurvySplineSegment>().transform.localPosition = new Vector3(0, 0, 50);

        foreach (LevelID id in new[] { LevelID.Level01, LevelID.Level02, LevelID.Level03, LevelID.Level04 })
        {
            GameObject level = Prefab(id.ToString());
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

        GameObject role = Prefab("RoleDefault");
        role.AddComponent<Animator>();
        Resources.Add("Role/RoleDefault", role);
        GameObject model = Prefab("Role01");
        model.AddComponent<Animator>();
        RoleSoundController.Node money = new RoleSoundController.Node { type = RoleSoundType.MoneySpeaking, clips = new[] { new AudioClip { name = "money" } } };
        model.AddComponent<RoleSoundController>().soundTable = new[] { money };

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

    public static GameObject Prefab(string name)
    {
        return Child(assets, name);
    }

    static UINavigationPage Page(GameObject parent, string name, params string[] views)
    {
        UINavigationPage page = Child(parent, name).AddComponent<UINavigationPage>();
        page.views = views;
        return page;
    }

    static CmdGuideNext GuideNext(GameObject parent, GuideID id)
    {
        CmdGuideNext next = Child(parent, "Guide" + id).AddComponent<CmdGuideNext>();
        next.limitId = id;
        return next;
    }

    static UILabel Label(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<UILabel>();
    }

    static UITexture Texture(GameObject parent, string name)
    {
        UITexture texture = Child(parent, name).AddComponent<UITexture>();
        texture.gameObject.AddComponent<TextureLoader>().uiTexture = texture;
        return texture;
    }

    /// <summary>
    /// A serialized private field, as the inspector sets it.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }
}
