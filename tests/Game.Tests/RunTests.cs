using System;
using System.IO;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using static World;
using static Views;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs D1–D12: the run, from the home view's start button to the summary, in the first scene;
/// then the rules they rest on. The streets' art is missing: the coins, pickups, walls and scripts a
/// run touches are made here, and their contacts sent as the engine would.
/// </summary>
public class RunTests
{
    /// <summary>
    /// A new user in the menu: the level loaded and the home view up. The log starts here.
    /// </summary>
    static void Menu()
    {
        World.StartGame();
        World.log.GetStringBuilder().Clear();
    }

    /// <summary>
    /// The home view's start button, as the player presses it.
    /// </summary>
    static void Run()
    {
        Menu();
        Press("OnStartRun");
        Assert.True(Until(() => Game.gameState == GameState.Run));
    }

    /// <summary>
    /// Nothing on the way threw (the engine logs what a script throws and goes on).
    /// </summary>
    static void NoExceptions()
    {
        Assert.DoesNotContain("Exception", World.log.ToString());
    }

    [Fact]
    public void D1_StartButtonRunsTheLoadedLevelWithTheClockGoing()
    {
        Run();
        Assert.Equal("Level01", LevelMngr.main.currentLevel.name);
        Assert.Equal(RoleState.Run, Player.main.state);
        Assert.True(GameClock.main.playing);
        float time = GameClock.main.time;
        PlayerLoop.RunFrames(30);
        Assert.True(GameClock.main.time > time);
        Assert.True(Odometer.value > 0);
        Assert.Contains("[GameState]Enable Run", World.log.ToString());

        // Back in the menu, a scripted start (EventStart → CmdGameStart) resets and runs again.
        Game.ctrl.ExitToMenu();
        Shown<MainPropertyView>();
        GameObject script = new GameObject("Start");
        script.AddComponent<EventStart>();
        script.AddComponent<CmdGameStart>();
        Assert.True(Until(() => Game.gameState == GameState.Run));
        Assert.Contains("[StartGame]", World.log.ToString());
        Assert.True(GameClock.main.playing);
        NoExceptions();
    }

    [Fact]
    public void D2_SkillsPickedBeforeTheRunArePaidAndCastWhenItBegins()
    {
        Run();
        Shown<ItemSelectView>();
        StartSelectItemUnit[] units = Object.FindObjectsOfType<StartSelectItemUnit>();
        Assert.Equal(2, units.Length);
        Press("itemPrefab[0]");
        Press("itemPrefab[1]");
        Assert.All(units, unit => Assert.True(unit.selectedObj.activeSelf));
        Assert.Equal(1000, Count("Money_Gold"));

        Assert.True(Until(() => Count("Money_Gold") < 1000));
        Assert.Equal(800, Count("Money_Gold"));
        Assert.Equal(95, Count("Money_Diamond"));
        Assert.Equal(CmdPlayerRush.defaultPlayerRushBuffId, Player.main.GetComponent<PlayerBuff>().id);
        PlayerLoop.RunFrames(1);
        Assert.Equal(5, PlayerMotionOption.plusForwardSpeed);
        Assert.True(GameScore.IsDoubleGoldMode);
        NoExceptions();
    }

    /// <summary>
    /// Run, until the running view is up (after the item selection and the start countdown).
    /// </summary>
    static RunningView Running()
    {
        Run();
        return Shown<RunningView>();
    }

    static void Swipe(Vector2 delta)
    {
        Drag("dragObj", delta.x, delta.y);
    }

    [Fact]
    public void D3_SwipesAndButtonsSteerThePlayerWithinTheControlMask()
    {
        Running();
        Cat cat = Find<Cat>();

        Swipe(new Vector2(-20, 3));
        Assert.Equal(-1, cat.stage);
        Press("OnJump");
        Assert.True(Player.main.terrainGravity.m_isJump);
        Swipe(new Vector2(2, -20));
        Assert.Equal(RoleState.Wallow, Player.main.state);

        // CmdPlayerControl closes the sideways moves; after the move cooldown a right press is
        // refused, and moves again once the mask is opened.
        GameObject control = new GameObject("control");
        control.AddComponent<CmdPlayerControl>().enable = ControlMask.none;
        control.SendMessage("Do");
        PlayerLoop.RunFrames(40);
        Press("OnMoveRight");
        Assert.Equal(-1, cat.stage);
        Player.main.motion.controlMask = ControlMask.all;
        Press("OnMoveRight");
        Assert.Equal(0, cat.stage);
        NoExceptions();
    }

    /// <summary>
    /// A coin of the street, as its prefab is made.
    /// </summary>
    static Gold Coin()
    {
        Gold coin = new GameObject("Gold").AddComponent<Gold>();
        coin.body = Child(coin.gameObject, "Body").transform;
        coin.powerEffectPrefab = Resources.Load<AssetStaticList>("StaticAssets").GetAsset<GameObject>("GoldPower");
        return coin;
    }

    /// <summary>
    /// A pickup of the street: a trigger whose touch by the player runs the commands beside it.
    /// </summary>
    static GameObject Pickup(params Type[] commands)
    {
        GameObject go = new GameObject("Pickup");
        go.AddComponent<BoxCollider>().isTrigger = true;
        go.AddComponent<EventTouch>().touchTag = EventTouch.TouchTag.Player;
        foreach (Type command in commands)
        {
            go.AddComponent(command);
        }
        return go;
    }

    [Fact]
    public void D4_PickupsFillTheBagAndTheScoreAndGivePowers()
    {
        Run();
        Game game = Game.main;
        GameScore score = GameScore.main;

        int before = score.score;
        Touch(Coin().gameObject);
        Assert.Equal(1, game.sceneItemBag.Count("Money_Gold"));
        Assert.Equal(before + 1, score.score);
        Assert.Equal(1, GameMngr.goldMngr.goldAmount);

        GameObject chip = Pickup(typeof(CmdAddItem), typeof(CmdAddScore));
        chip.GetComponent<CmdAddItem>().pid = "Treasure_Chip1";
        chip.GetComponent<CmdAddItem>().count = 1;
        chip.GetComponent<CmdAddScore>().scorePoint = 10;
        int chips = Count("Treasure_Chip1");
        before = score.score;
        Touch(chip);
        Assert.Equal(1, game.sceneItemBag.Count("Treasure_Chip1"));
        Assert.Equal(chips + 1, Count("Treasure_Chip1"));
        Assert.Equal(before + 10, score.score);

        GameObject rush = Pickup(typeof(CmdPlayerRush), typeof(CmdPlayerState));
        rush.GetComponent<CmdPlayerRush>().forwardSpeed = 3;
        rush.GetComponent<CmdPlayerState>().state = RoleState.Wallow;
        Touch(rush);
        Assert.Equal(RoleState.Wallow, Player.main.state);
        PlayerLoop.RunFrames(1);
        Assert.Equal(3, PlayerMotionOption.plusForwardSpeed);

        GameObject dodge = new GameObject("Dodge");
        dodge.AddComponent<DodgeBox>().id = "Truck";
        Touch(dodge);
        Assert.True(Until(() => 1 == score.GetDodgeCount("Truck"), 1));

        // The shield: a wall hit is absorbed (the wall goes, the player runs on) for 7 s of shield.
        GameObject shield = new GameObject("Shield");
        Resources.Add("Shield", shield);
        shield.AddComponent<PlayerEffect>().effectType = EffectType.POWER_SHIELD;
        GameObject addShield = Pickup(typeof(CmdPlayerAddObj));
        addShield.GetComponent<CmdPlayerAddObj>().prefab = shield;
        Touch(addShield);
        PlayerLoop.RunFrames(2);
        PlayerEffect effect = Player.main.GetComponentInChildren<PlayerEffect>();
        Assert.NotNull(effect);
        float left = effect.time;
        GameObject wall = HitWall();
        PlayerLoop.RunFrames(1);
        Assert.True(null == wall);
        Assert.NotEqual(RoleState.Fail, Player.main.state);
        Assert.True(effect.time < left - 6);
        NoExceptions();
    }

    [Fact]
    public void D5_EachMetreRunScoresAndTheScoreSetsGradeExpAndBox()
    {
        RunningView view = Running();
        GameScore score = GameScore.main;
        Assert.True(score.score > 0);
        Assert.Equal((int)score.runDistance, score.score);

        // 1600 m more, as the cat's odometer counts them.
        Odometer.Add(1600);
        PlayerLoop.RunFrames(2);
        Assert.Equal((int)score.runDistance, score.score);
        Assert.Equal(3, score.grade);
        Assert.Equal("a", view.gradeSprite.spriteName);
        Assert.Equal(score.score * User.main.runtimeUserLevel, score.scoreFinal);
        Assert.Equal(score.baseExp + score.score / 50, score.exp);
        Assert.Equal(0, score.levelBox);
        NoExceptions();
    }

    [Fact]
    public void D6_AFallOrAWallEndsTheRunAndDiamondsReviveIt()
    {
        Running();
        // The code's own fall line: with no ground under the player, it falls at once.
        Player.main.terrainGravity.checkFallY = -8;
        DeadView dead = Shown<DeadView>();
        Assert.Contains("坠楼身亡", World.log.ToString());
        Assert.Equal(GameState.Failed, Game.gameState);
        Assert.Equal(RoleState.Fail, Player.main.state);
        Assert.False(GameClock.main.playing);
        Assert.Equal(CameraMode.Dead1, CameraCtrl.main.m_mode);
        Assert.Equal("10", dead.costValueLabel.text);

        Press("DeadView");
        Assert.Equal(90, Count("Money_Diamond"));
        Assert.Equal(GameState.Run, Game.gameState);
        Assert.Equal(RoleState.RisingFly, Player.main.state);
        Shown<RunningView>();

        HitWall();
        Assert.Contains("撞墙失败", World.log.ToString());
        dead = Shown<DeadView>();
        Assert.Equal("20", dead.costValueLabel.text);

        // Short of diamonds: the package prompt, and the revive clock stands still meanwhile.
        User.main.itemMngr.Consume(new[] { new DataSource.Items.ItemPair("Money_Diamond", 80) });
        Press("DeadView");
        Assert.Equal(GameState.Failed, Game.gameState);
        Assert.True(Until(() => UIViewId.UIPackage == UIViewCtrl.topLayer.viewId, 1));
        int clock = StateGameFailed.clock;
        PlayerLoop.RunFrames(180);
        Assert.Equal(clock, StateGameFailed.clock);
        NoExceptions();
    }

    /// <summary>
    /// The run ends against a wall and the player lets the revive clock run out (a tap on the
    /// screen takes a second off): the level box comes up.
    /// </summary>
    static LevelBoxView LevelBox()
    {
        HitWall();
        Shown<DeadView>();
        for (int i = 0; i < StateGameFailed.failedTime; i++)
        {
            Press("OnScreenClick");
        }
        return Shown<LevelBoxView>();
    }

    [Fact]
    public void D7_TheEarnedBoxOpensFreeAndTheNextOnesForTheirPrice()
    {
        Running();
        Odometer.Add(1600);
        PlayerLoop.RunFrames(1);
        Assert.Equal(0, GameScore.main.levelBox);
        LevelBoxView view = LevelBox();
        LevelBoxElement[] boxes = view.arrLevelBoxObj.Select(o => o.GetComponent<LevelBoxElement>()).ToArray();

        // Box 0 is earned: free, and its reward (a levelbox.xml row of level 0) is given.
        int gold = Count("Money_Gold"), chips = Count("Treasure_Chip1"), exp = User.main.info.exp, level = User.main.info.level;
        Press("OnOpenClick");
        Assert.True(boxes[0].rewardObj.activeSelf);
        int reward = int.Parse(boxes[0].rewardCountLabel.text);
        Assert.True(Count("Money_Gold") == gold + reward || Count("Treasure_Chip1") == chips + reward
            || User.main.info.exp != exp || User.main.info.level != level);
        Assert.Equal(100, Count("Money_Diamond"));

        // Box 1 is beyond the earned one: opened for its force-open price of 10 diamonds.
        User.main.itemMngr.Consume(new[] { new DataSource.Items.ItemPair("Money_Diamond", 90) });
        Press("OnOpenClick");
        Assert.True(boxes[1].rewardObj.activeSelf);
        Assert.Contains(Count("Money_Diamond"), new[] { 0, int.Parse(boxes[1].rewardCountLabel.text) });

        // Box 2 costs 20 diamonds: short of them, the package prompt, and the box stays shut.
        Press("OnOpenClick");
        Assert.False(boxes[2].rewardObj.activeSelf);
        Assert.True(Until(() => UIViewId.UIPackage == UIViewCtrl.topLayer.viewId, 1));
        NoExceptions();
    }

    [Fact]
    public void D7_EachBoxRowIsDrawnByItsWeight()
    {
        World.Reset();
        object table = Activator.CreateInstance(typeof(CDataMngr).Assembly.GetType("DataSource.TableLevelBox"));
        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
        string row = "<levelbox><level>0</level><type>0</type><item>{0}</item><value>1</value><forceopenconsume>Money_Diamond,5</forceopenconsume><weight>1</weight></levelbox>";
        xml.LoadXml("<levelboxinfo>" + string.Format(row, "Money_Gold") + string.Format(row, "Treasure_Chip1") + "</levelboxinfo>");
        table.GetType().GetMethod("Parse").Invoke(table, new object[] { xml });
        string[] drawn = Enumerable.Range(0, 200).Select(i => ((LevelBoxData)table.GetType().GetMethod("GetByLevel").Invoke(table, new object[] { 0 })).m_strItem).ToArray();
        Assert.Contains("Money_Gold", drawn);
        Assert.Contains("Treasure_Chip1", drawn);
    }

    [Fact]
    public void D8_TheFinishPaysTheGoldAndExpAndRecordsTheBests()
    {
        Running();
        Odometer.Add(200);
        for (int i = 0; i < 3; i++)
        {
            Touch(Coin().gameObject);
        }
        int summaries = 0;
        Action onSummary = () => summaries++;
        SummeryView.OnSummary += onSummary;
        try
        {
            int gold = Count("Money_Gold"), exp = User.main.info.exp;
            LevelBox();
            Press("OnClose");
            SummeryView view = Shown<SummeryView>();
            DataSource.SummaryInfo info = Game.main.summaryInfo;

            float percent = User.main.snapshot.Get(EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT);
            Assert.Equal(3 + (int)(3 * (percent - 1)), info.totalMoney.count);
            Assert.Equal(gold + info.totalMoney.count, Count("Money_Gold"));
            Assert.True(info.finalExp >= 4);
            Assert.Equal(exp + info.finalExp, User.main.info.exp);
            Assert.Equal(info.score, User.main.info.BestScore);
            Assert.Equal(info.distance, User.main.info.BestDistance);
            Assert.Equal(3, User.main.info.BestGold);
            Assert.Equal(info.score.ToString(), view.scoreLabel.text);
            Assert.True(view.bestObj.activeSelf);
            Assert.Equal(1, summaries);
            Assert.Equal(GameState.Menu, Game.gameState);

            // The score's share page: the score in digit sprites, the picture shared.
            Press("SummeryView/Share");
            ShareSummaryInfo share = Shown<ShareSummaryInfo>();
            Assert.Equal(info.score.ToString().Select(d => "s" + d), share.ArrScoreSprite.Take(info.score.ToString().Length).Select(d => d.spriteName));
            Press("ShareToQQZone");
            Assert.StartsWith("Call com.unity3d.player.UnityPlayer.currentActivity ShareToQQZone " + CDataMngr.GetString("Share_Title_GamePoint"), AndroidJavaObject.calls.Last());

            // Back from the share page, the summary still shows the record.
            Press("Close");
            Assert.True(Wait(() => "Summary" == UINavigation.main.m_current.name));
            Assert.True(Shown<SummeryView>().bestObj.activeSelf);
        }
        finally
        {
            SummeryView.OnSummary -= onSummary;
        }
        NoExceptions();
    }

    [Fact]
    public void D9_PauseStopsTimeTheCountdownResumesAndQuitGoesToTheMenu()
    {
        Running();
        PlayerLoop.ApplicationPause(true);
        Assert.Equal(GameState.Pause, Game.gameState);
        Assert.Equal(0, Time.timeScale);
        PauseView pause = Shown<PauseView>();
        Assert.Equal((int)Odometer.value + "米", pause.runDistanceLabel.text);
        Assert.Equal(GameScore.main.score.ToString(), pause.scoreLabel.text);
        float distance = Odometer.value;
        PlayerLoop.RunFrames(30);
        Assert.Equal(distance, Odometer.value);

        Press("PauseBack");
        Assert.False(pause.menuGO.activeSelf);
        Press("PauseBack");
        Assert.True(pause.menuGO.activeSelf);

        // The countdown runs on the wall clock: 3 s.
        Press("BackToGame");
        Assert.True(PlayerLoop.RunUntil(() => GameState.Run == Game.gameState, 5));
        Assert.Equal(1, Time.timeScale);
        Shown<RunningView>();
        Assert.True(Odometer.value > distance);

        int quits = 0;
        Action onQuit = () => quits++;
        PauseView.OnRunQuit += onQuit;
        try
        {
            PlayerLoop.ApplicationPause(true);
            Shown<PauseView>();
            Press("Quit");
        }
        finally
        {
            PauseView.OnRunQuit -= onQuit;
        }
        Assert.Equal(1, quits);
        Assert.Equal(GameState.Menu, Game.gameState);
        Shown<MainPropertyView>();
        NoExceptions();
    }

    [Fact]
    public void D10_StreetsJoinAheadOfTheCatAndGatesAndCardsChangeTheLevel()
    {
        Menu();
        // The GM console finishes the quest "Reach the next player level.": the level page
        // submits it and replaces it in the quest list it walks.
        Press("LeveUp");
        // The carousel: Level02 is locked; its card unlocks it for 500 gold, and starting it
        // costs 100 more, switches the level and starts the run there.
        Press("OnEnterSceneChange");
        Shown<SelectScene>();
        Press("OnRightClick");
        SceneInfo card = Object.FindObjectsOfType<SceneInfo>()[1];
        Assert.Equal("500", card.lockTextLabel.text);
        Press("OnSceneClick");
        Assert.Equal(500, Count("Money_Gold"));
        Assert.True(User.main.levelData.CheckUnlock("Level02"));
        Assert.True(card.changeObj.activeSelf);
        Press("OnStart");
        Assert.Equal(400, Count("Money_Gold"));
        Assert.Equal("Level02", User.main.levelData.currentLevelName);
        Assert.True(Until(() => GameState.Run == Game.gameState));
        Assert.Equal("Level02", LevelMngr.main.currentLevel.name);
        Shown<RunningView>();
        Cat cat = Find<Cat>();
        Street first = cat.street;
        Vector3 end = first.GetEndPort(0).pos;
        Assert.True(Until(() => cat.street != first));
        Assert.True((end - cat.street.startPosition).magnitude < 0.01f);
        Assert.Same(cat.street, StreetMngr.main.queue.GetNext(first));

        // A gate leads to another unlocked level; the run goes on there.
        new GameObject("Bundles").AddComponent<BundleLibrary>();
        GameObject gate = new GameObject("Gate");
        Gate component = gate.AddComponent<Gate>();
        Views.Set(component, "m_captionParent", Child(gate, "Caption").transform);
        Views.Set(component, "m_gateTarget", Child(gate, "Target").transform);
        PlayerLoop.RunFrames(1);
        float distance = GameScore.main.runDistance;
        gate.SendMessage("Do");
        Assert.True(Until(() => "Level01" == LevelMngr.main.currentLevel.name));
        // The run goes on only once the new level is there.
        Assert.True(Until(() => log.ToString().LastIndexOf("OnLoaded():") < log.ToString().LastIndexOf("OnChangeLevelEnd")));
        Assert.Equal("Level01", User.main.levelData.currentLevelName);
        Shown<RunningView>();
        Assert.Equal(GameState.Run, Game.gameState);
        Assert.True(GameScore.main.runDistance >= distance);
        NoExceptions();
    }

    /// <summary>
    /// A page of a guide, blank art out of the scene until shown.
    /// </summary>
    static GameObject Clip(string name)
    {
        GameObject clip = new GameObject(name);
        clip.SetActive(false);
        return clip;
    }

    static GuideDefine Guide(GuideID id, GuideID premise, GuideDefine.Action action)
    {
        return new GuideDefine { id = id, premiseId = premise, action = action, clips = new[] { Clip("Clip" + id) } };
    }

    [Fact]
    public void D11_AGuideStepPausesTheRunIsPassedBySwipingAndTheLastOneEnablesSaving()
    {
        Running();
        GuideCtrl guides = GuideCtrl.main;
        guides.library.guides = new[]
        {
            Guide(GuideID.MoveLeft, GuideID.None, GuideDefine.Action.GamePause),
            Guide(GuideID.ItemUpgrade2, GuideID.MoveLeft, GuideDefine.Action.None),
        };
        // Street scripts: the touch starts the swipe guide; its record starts the last guide.
        GameObject step = Pickup(typeof(CmdGuideCheck));
        step.GetComponent<CmdGuideCheck>().id = GuideID.MoveLeft;
        step.GetComponent<CmdGuideCheck>().autoDo = CmdGuideCheck.AutoMode.None;
        GameObject next = new GameObject("AfterMoveLeft");
        next.AddComponent<EventGuideRecord>();
        next.AddComponent<CheckGuideId>().pairs = new[] { new CheckGuideId.Pair { guideId = GuideID.MoveLeft, hasRecord = true } };
        next.AddComponent<CmdGuideCheck>().id = GuideID.ItemUpgrade2;
        next.GetComponent<CmdGuideCheck>().autoDo = CmdGuideCheck.AutoMode.None;
        // GuideCtrl.Next clears the active guide after telling the record, so the next one waits.
        next.GetComponent<CmdGuideCheck>().delay = 0.1f;
        PlayerLoop.RunFrames(1);

        Touch(step);
        Assert.Contains("当前新手指引：MoveLeft", World.log.ToString());
        Assert.Equal(GuideID.MoveLeft, GuideCtrl.currentID);
        Assert.Equal("ClipMoveLeft", guides.activate.transform.GetChild(0).name);
        Assert.Equal(GameState.Pause, Game.gameState);
        Assert.Equal(0, Time.timeScale);

        Swipe(new Vector2(-20, 0));
        Assert.True(GuideCtrl.HasRecord(GuideID.MoveLeft));
        Assert.Equal("MoveLeft", PlayerPrefs.GetString("GuideData"));
        Assert.Equal(GameState.Run, Game.gameState);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(-1, Find<Cat>().stage);

        Assert.True(Until(() => GuideID.ItemUpgrade2 == GuideCtrl.currentID, 1));
        Assert.False(User.main.enableSave);
        GameObject last = new GameObject("Done");
        last.AddComponent<CmdGuideNext>().limitId = GuideID.ItemUpgrade2;
        last.SendMessage("Do");
        Assert.True(User.main.enableSave);
        User.main.Save();
        Assert.True(File.Exists(Path.Combine(World.persistent, "user.dat")));
        NoExceptions();
    }

    [Fact]
    public void D11_NamedGuidesBeginnerTipsAndTopUps()
    {
        Menu();
        // The older guide: named by its object, opened once its premise is done, one clip a step.
        GameObject viewRoot = Find<GuideViewCtrl>().gameObject;
        global::Guide intro = new GameObject("Intro").AddComponent<global::Guide>();
        intro.clips = new[] { Clip("Page1"), Clip("Page2") };
        global::Guide after = new GameObject("After").AddComponent<global::Guide>();
        after.premise = "Intro";
        after.clips = new GameObject[0];
        PlayerLoop.RunFrames(2);
        Assert.Equal("Page1", viewRoot.transform.GetChild(0).name);
        global::Guide.NotifyNext();
        global::Guide.NotifyNext();
        Assert.True(GuideDB.Has("Intro"));
        PlayerLoop.RunFrames(60);
        Assert.Contains("[Guide]Open:After", World.log.ToString());
        Assert.True(GuideDB.Has("After"));

        // Beginner tips: numbered steps under one parent, each showing its prefab.
        GameObject tips = new GameObject("Tips");
        tips.AddComponent<BeginnerTips>();
        BeginnerTipsView first = Child(tips, "1").AddComponent<BeginnerTipsView>();
        BeginnerTipsView second = Child(tips, "2").AddComponent<BeginnerTipsView>();
        first.prefab = second.prefab = Clip("Tip");
        tips.GetComponent<BeginnerTips>().Raise();
        Assert.True(first.loaded);
        first.Next();
        PlayerLoop.RunFrames(1);
        Assert.False(first.loaded);
        Assert.True(second.loaded);

        // The tutorial's purses: gold back up to 1000, diamonds up to 50.
        User.main.itemMngr.Consume(new[] { new DataSource.Items.ItemPair("Money_Gold", 300), new DataSource.Items.ItemPair("Money_Diamond", 80) });
        GameObject purse = new GameObject("Purse");
        purse.AddComponent<GuideAddGold>();
        purse.AddComponent<GuideAddDiamond>();
        PlayerLoop.RunFrames(1);
        Assert.Equal(1000, Count("Money_Gold"));
        Assert.Equal(50, Count("Money_Diamond"));
        NoExceptions();
    }

    [Fact]
    public void D12_MusicFollowsTheStateAndLevelTheOptionsAreKeptAndTheCameraFollows()
    {
        Menu();
        AudioSource music = Find<BGMMngr>().source;
        PlayerLoop.RunFrames(1);
        Assert.Equal("BGM_MainUI", music.clip.name);
        Assert.True(music.isPlaying);
        Assert.Equal(CameraMode.Menu, CameraCtrl.main.m_mode);

        Press("OnStartRun");
        Assert.True(Until(() => Game.gameState == GameState.Run));
        PlayerLoop.RunFrames(2);
        Assert.Equal("BGM_Level01", music.clip.name);
        Assert.Equal(CameraMode.Run, CameraCtrl.main.m_mode);
        Assert.Equal(Player.main.transform.position, Find<CameraMotionController>().transform.position);

        // The gold ladder calls for a role voice the role lacks: told only while sounds are on.
        GameMngr.goldMngr.reward = new[] { new GoldMngr.RewardLevel { goldAmount = 1, soundType = RoleSoundType.DeadSpeaking01, reset = true } };
        Touch(Coin().gameObject);
        PlayerLoop.RunFrames(1);
        Assert.Contains("找不到角色音效:DeadSpeaking01", World.log.ToString());
        AudioMngr.enableSound = false;
        Assert.False(User.main.option.enableSound);
        Assert.Equal(0, NGUITools.soundVolume);
        World.log.GetStringBuilder().Clear();
        Touch(Coin().gameObject);
        PlayerLoop.RunFrames(1);
        Assert.Contains("DoReward:DeadSpeaking01", World.log.ToString());
        Assert.DoesNotContain("找不到角色音效", World.log.ToString());

        AudioMngr.enableBGM = false;
        Assert.False(music.isPlaying);
        Assert.False(User.main.option.enableBGM);
        PlayerLoop.RunFrames(2);
        Assert.False(music.isPlaying);
        AudioMngr.enableBGM = true;
        PlayerLoop.RunFrames(1);
        Assert.True(music.isPlaying);

        // A quake shakes its target for its time, then puts it back.
        Transform shake = Child(Find<CameraCtrl>().gameObject, "Shake").transform;
        QuakeWave wave = new GameObject("Wave").AddComponent<QuakeWave>();
        wave.mode = QuakeWave.Mode.Sum;
        wave.curves = new[] { new QuakeWave.Node { curve = AnimationCurve.Linear(0, 1, 1, 1) } };
        CmdQuake quake = new GameObject("Quake").AddComponent<CmdQuake>();
        quake.targetType = QuakeTargetType.Custom;
        quake.customTarget = shake;
        quake.waveX = quake.waveY = quake.waveZ = wave;
        quake.time = 0.5f;
        quake.gameObject.SendMessage("Do");
        PlayerLoop.RunFrames(2);
        Assert.Equal(new Vector3(1, 1, 1), shake.localPosition);
        PlayerLoop.RunFrames(40);
        Assert.Equal(Vector3.zero, shake.localPosition);
        Assert.Null(shake.GetComponent<CameraQuake>());
        NoExceptions();
    }

    /// <summary>
    /// The score keeper of a new user in the menu, nothing run yet.
    /// </summary>
    static GameScore Score()
    {
        World.StartGame();
        Odometer.Reset();
        PlayerLoop.RunFrames(1);
        return GameScore.main;
    }

    [Theory]
    [InlineData("Role01", 0, 10)]
    [InlineData("Role01", 2, 50)]
    [InlineData("Role01", 9, 2048)]
    [InlineData("Role02", 0, 0)]
    [InlineData("Role02", 1, 20)]
    public void RevivePriceGrowsWithTheRevivesAfterTheFreeOnes(string role, int revives, int diamonds)
    {
        GameScore score = Score();
        // Role02 at level 1 brings one free revive.
        User.main.GetRole("Role02").UpgradeWithoutConsume();
        User.main.currentRoleId = role;
        for (int i = 0; i < revives; i++)
        {
            score.AddRisingCountAndResetGameClock();
        }
        Assert.Equal(new DataSource.Items.ItemPair("Money_Diamond", diamonds), GameLogic.GetCurrentRisingConsume());
    }

    [Theory]
    [InlineData(499, 0, -1)]
    [InlineData(500, 0, -1)]
    [InlineData(1500, 2, 0)]
    [InlineData(4001, 6, 1)]
    [InlineData(6000, 6, 2)]
    public void GradeIsTheFirstZoneHoldingTheScoreAndTheBoxTheLastDistanceReached(int metres, int grade, int box)
    {
        GameScore score = Score();
        Odometer.Add(metres);
        PlayerLoop.RunFrames(1);
        Assert.Equal(metres, score.score);
        Assert.Equal(grade, score.grade);
        Assert.Equal(box, score.levelBox);
    }

    [Fact]
    public void DoubleGoldDoublesTheCoinsOfThisRound()
    {
        Run();
        Touch(Pickup(typeof(CmdDoubleMoney)));
        Gold coin = Coin();
        PlayerLoop.RunFrames(1);
        Touch(coin.gameObject);
        Assert.Equal(2, Game.main.sceneItemBag.Count("Money_Gold"));
        // A coin hit by the replicating gun pays its double setting, doubled again.
        Gold hit = Coin();
        hit.doubleSetting.addMoneyCount = 3;
        hit.useDoubleMode = true;
        Touch(hit.gameObject);
        Assert.Equal(8, Game.main.sceneItemBag.Count("Money_Gold"));
        PlayerLoop.RunFrames(1);
        // The power effect of the first coin goes back to its own pool.
        Assert.Equal(1, ObjectPoolMngr.main.pools.Single(p => p.name == "GoldPower").transform.childCount);

        // The next round's flag is taken and cleared by the restart: double gold for that round only.
        GameScore.main.Restart();
        Assert.True(GameScore.IsDoubleGoldMode);
        Assert.False(GameScore.nextRoundUseDoubleGoldMode);
        GameScore.main.Restart();
        Assert.False(GameScore.IsDoubleGoldMode);
    }

    [Fact]
    public void AFailedCheckHoldsTheCommandAndAGuideWaitsForItsPremise()
    {
        GameScore score = Score();
        GameObject bonus = new GameObject("Bonus");
        bonus.AddComponent<BoxCollider>();
        bonus.AddComponent<EventTouch>().mode = EventTouch.CollisionMode.Free;
        CheckScore check = bonus.AddComponent<CheckScore>();
        check.op = CheckComputeBase.Operate.GreaterEqual;
        check.score = 100;
        bonus.AddComponent<CmdAddScore>().scorePoint = 50;
        Collider body = Player.main.GetComponent<Collider>();
        bonus.SendMessage("OnTriggerEnter", body, SendMessageOptions.RequireReceiver);
        Assert.Equal(0, score.score);
        GameScore.AddScore(100);
        bonus.SendMessage("OnTriggerEnter", body, SendMessageOptions.RequireReceiver);
        Assert.Equal(150, score.score);
        check.not = true;
        bonus.SendMessage("OnTriggerEnter", body, SendMessageOptions.RequireReceiver);
        Assert.Equal(150, score.score);

        GuideCtrl.main.library.guides = new[] { Guide(GuideID.ItemUpgrade2, GuideID.MoveLeft, GuideDefine.Action.None) };
        Assert.False(GuideCtrl.Check(GuideID.ItemUpgrade2));
        Assert.Equal(GuideID.None, GuideCtrl.currentID);
        GuideCtrl.SetFlag(GuideID.MoveLeft, true);
        Assert.True(GuideCtrl.Check(GuideID.ItemUpgrade2));
        GuideCtrl.Next();
        Assert.True(GuideCtrl.HasRecord(GuideID.ItemUpgrade2));
        Assert.False(GuideCtrl.Check(GuideID.ItemUpgrade2));
    }
}
