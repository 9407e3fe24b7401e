using System;
using System.Collections.Generic;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs C5–C7 and C13–C15: role carousel, quests, achievements, settings and share, the home
/// screen, the GM console; each screen built as its prefab would be, pressed as the player does.
/// </summary>
public class MenuProgressTests
{
    /// <summary>A widget (or any component) on its own object, under parent when given.</summary>
    static T W<T>(GameObject parent = null) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        if (null != parent)
        {
            go.transform.parent = parent.transform;
        }
        return go.AddComponent<T>();
    }

    /// <summary>A prefab asset: out of the scene until the game clones it.</summary>
    static T Asset<T>(T prefab) where T : Component
    {
        Resources.Add(prefab.name, prefab.gameObject);
        return prefab;
    }

    /// <summary>Whether the server stand-in gets a message of this type from this user within 5 s.</summary>
    static bool Sent<T>(int type, Func<T, bool> match)
    {
        return PlayerLoop.RunUntil(() => World.server.Received.Any(m => m.DbId == User.main.DBID && m.Type == type && match((T)m.Message)), 5);
    }

    /// <summary>
    /// The menu's player, which shows the current role's model: the default model in Resources,
    /// the role models by alias in the static asset list (no bundles). Only the model is used on
    /// the menu, so the player's run updates are off.
    /// </summary>
    static Player MenuPlayer()
    {
        Resources.Add("Role/RoleDefault", W<Animator>().gameObject);
        foreach (string id in User.roleNames)
        {
            ViewAsset(id).AddComponent<Animator>();
        }
        GameObject go = new GameObject("Player");
        go.tag = "Player";
        Player player = go.AddComponent<Player>();
        player.enabled = false;
        return player;
    }

    static MainRoleSelectView RoleSelectView()
    {
        return Prefab<MainRoleSelectView>(view =>
        {
            view.m_parentDot.AddComponent<UIGrid>();
            view.lockRoleObj.AddComponent<TweenPosition>().enabled = false;
            view.unlockRoleObj.AddComponent<TweenPosition>().enabled = false;
        });
    }

    /// <summary>A swipe on the carousel: its drag area passes NGUI's drag messages on to the view.</summary>
    static void Drag(MainRoleSelectView view, float dx)
    {
        UIDragMessage drag = view.GetComponent<UIDragMessage>() ?? view.gameObject.AddComponent<UIDragMessage>();
        drag.DragFunc = "OnPeopleDrag";
        drag.DragEndFunc = "OnPeopleDragEnd";
        drag.gameObject.SendMessage("OnDrag", new Vector2(dx, 0), SendMessageOptions.DontRequireReceiver);
        drag.gameObject.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
    }

    [Fact]
    public void C5_DragToALockedRoleAndBuyItUnlocksItAndTellsTheServer()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        Player player = MenuPlayer();
        MainRoleSelectView view = RoleSelectView();
        PlayerLoop.RunFrames(1);
        Assert.Equal("Role01", user.currentRoleId);
        Assert.Equal("Sprinter", view.roleNameLabel.text);

        Drag(view, -8);
        Assert.Equal("Collector", view.roleNameLabel.text);
        Assert.Equal("50", view.moneyCounLabel.text);
        Assert.Equal("Role02", player.roleName);
        Assert.Equal("Role01", user.currentRoleId);

        Assert.True(Login());
        view.OnBuyClick();
        Assert.Equal(1, user.GetRole("Role02").level);
        Assert.Equal(50, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal("Role02", user.currentRoleId);
        Assert.True(Sent<NetMsg.C2GSUnlockCharacterNotifyData>(111, m => m.roleid == "Role02"));
    }

    [Fact]
    public void C5_TheCarouselStopsAtItsEndsAndAShortUnlockOpensTheDiamondShop()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        MenuPlayer();
        MainRoleSelectView view = RoleSelectView();
        PlayerLoop.RunFrames(1);

        Drag(view, 5);
        Assert.Equal("Sprinter", view.roleNameLabel.text);
        Drag(view, -5);
        Drag(view, -5);
        Assert.Equal("Collector", view.roleNameLabel.text);
        Drag(view, 5);
        Assert.Equal("Sprinter", view.roleNameLabel.text);
        Drag(view, -5);

        new GameObject("Charge").AddComponent<ChargeMngr>();
        UINavigationPage shop = Page("shop");
        user.itemMngr.Remove("Money_Diamond");
        user.itemMngr.Add("Money_Diamond", 49);
        view.OnBuyClick();
        Assert.False(user.GetRole("Role02").valid);
        Assert.Equal(49, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal("Role01", user.currentRoleId);
        Assert.Equal(1, PlayerPrefs.GetInt("ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT", -1));
        Assert.True(PlayerLoop.RunUntil(() => UINavigation.main.m_current == shop, 5));
    }

    [Fact]
    public void C5_ASavedRoleListIsRefreshedFromTheRoleTableOnLoad()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        List<Role> roles = (List<Role>)user.roles;
        roles.Clear();
        roles.Add(new Role("Role01", 0));
        roles.Add(new Role("Retired", 2));
        user.currentRoleId = "Retired";
        user.itemMngr.Add("Money_Gold", 5);
        user.enableSave = true;
        user.ForceSave();

        PlayerLoop.Reset();
        User again = NewUser();
        Assert.Equal(1005, again.itemMngr.Count("Money_Gold"));
        Assert.Equal(new[] { "Role01:1", "Role02:0" }, again.roles.Select(r => r.id + ":" + r.level));
        Assert.Equal("Role01", again.currentRoleId);
    }

    /// <summary>The quest screen's four rows; each row slides out and back in with its tween.</summary>
    static QuestView QuestScreen()
    {
        QuestView view = Prefab<QuestView>();
        view.questItem = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            QuestItemView row = Prefab<QuestItemView>(r => r.completeBTObj.AddComponent<UIPlaySound>());
            row.transform.parent = view.transform;
            TweenPosition tween = row.gameObject.AddComponent<TweenPosition>();
            tween.enabled = false;
            tween.eventReceiver = row.gameObject;
            tween.callWhenFinished = "OnTweenFinished";
            view.questItem[i] = row.gameObject;
        }
        return view;
    }

    static QuestManager Quests()
    {
        GameObject go = new GameObject("Quest");
        go.AddComponent<GameQuest>();
        return go.AddComponent<QuestManager>();
    }

    [Fact]
    public void C6_QuestsFillToFourProgressAndAQuickCompleteCostsDiamondsAndGivesExpOffline()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
        user.questContainer.AddQuest("Q005");
        QuestManager quests = Quests();
        QuestView view = QuestScreen();
        PlayerLoop.RunFrames(1);
        Assert.Equal(new[] { "Q005", "Q001", "Q002" }, quests.questList.Take(3));
        Assert.Equal(4, quests.questList.Count);
        QuestItemView row = view.questItem[0].GetComponent<QuestItemView>();
        Assert.Equal("Spend 1000 gold.", row.textLabel.text);
        Assert.Equal("EXP+30", row.expLabel.text);
        Assert.Equal("5", row.costLabel.text);

        // The magnet upgraded in the shop spends 500 gold: half of the quest.
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        Assert.Equal(500, user.questContainer.GetQuest("Q005").CurValue);

        row.OnQuikComplete();
        Assert.Equal(95, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal(30, user.info.exp);
        Assert.True(row.completeFlag.activeSelf);
        Assert.Null(user.questContainer.GetQuest("Q005"));
        // The row slides out and comes back with the quest that took the place of the finished one.
        string next = user.questContainer.quests[0].QuestID;
        Assert.True(PlayerLoop.RunUntil(() => row.textLabel.text == CDataMngr.GetString(CDataMngr.GetQuestData(next).m_strTextIndex), 5));
        Assert.Equal(4, quests.questList.Count);
    }

    [Fact]
    public void C6_AFinishedQuestGivesItsExpOnceWhenTheQuestScreenOpens()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
        QuestManager quests = Quests();
        PlayerLoop.RunFrames(1);

        Assert.Equal(GameState.Menu, Game.gameState);
        user.info.AddExp(101);
        Assert.True(user.questContainer.GetQuest("Q002").Completed);
        Assert.Equal(1, user.info.exp);

        QuestView view = QuestScreen();
        PlayerLoop.RunFrames(1);
        Assert.Equal(21, user.info.exp);
        Assert.Null(user.questContainer.GetQuest("Q002"));
        Assert.True(view.questItem[0].GetComponent<QuestItemView>().completeFlag.activeSelf);
        Assert.All(view.questItem, row => Assert.NotEqual("", row.GetComponent<QuestItemView>().textLabel.text));
    }

    [Fact]
    public void C6_TheFillerTakesCertainQuestsFirstThenWeightedOnesOfThePlayersLevel()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        QuestManager quests = Quests();
        PlayerLoop.RunFrames(1);
        string[] weighted = { "Q003", "Q004", "Q005", "Q006", "Q007", "Q008", "Q009", "Q011" };
        List<string> list = quests.questList.ToList();
        Assert.Equal(new[] { "Q001", "Q002" }, list.Take(2));
        Assert.Subset(weighted.ToHashSet(), list.Skip(2).ToHashSet());
        Assert.Equal(4, list.Distinct().Count());

        // A certain quest is given once: its replacement is a weighted one.
        string next = quests.GetNewQuest(0, "Q001");
        Assert.Contains(next, weighted);
        Assert.DoesNotContain(next, list);
        Assert.True(user.questContainer.CheckInvalidQuest("Q001"));

        // With the level-1 pool used up, a level-3 player gets the quests of level 3 only.
        user.questContainer.quests.Clear();
        foreach (string id in weighted)
        {
            user.questContainer.SetInvalidQuest(id);
        }
        user.info.level = 3;
        quests.Init();
        Assert.Equal("Q002", quests.questList[0]);
        Assert.Equal(new[] { "Q010", "Q012" }, quests.questList.Skip(1).OrderBy(id => id));
    }

    [Fact]
    public void C6_AQuickCompleteOnlineTakesTheServersExpAndWithoutDiamondsOffersThePackage()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        Assert.True(Login());
        QuestManager quests = Quests();
        PlayerLoop.RunFrames(1);

        Assert.Equal(0, quests.VipCompleteQuest("Q001"));
        Assert.Equal(95, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal(0, user.info.exp);
        Assert.True(Sent<NetMsg.C2GSTaskSubmitData>(104, m => m.taskid == "Q001" && m.value == 20));
        Assert.True(PlayerLoop.RunUntil(() => user.info.exp == 20, 5));

        new GameObject("Charge").AddComponent<ChargeMngr>();
        user.itemMngr.Remove("Money_Diamond");
        QuestView view = QuestScreen();
        PlayerLoop.RunFrames(1);
        QuestItemView row = view.questItem.Select(go => go.GetComponent<QuestItemView>()).First(r => r.textLabel.text == "Reach the next player level.");
        row.OnQuikComplete();
        Assert.False(user.questContainer.GetQuest("Q002").Completed);
        Assert.Contains("-------->Open UI:UIPackage", World.log.ToString());
    }

    static AchieveMngr Achievements()
    {
        GameObject go = new GameObject("Achievement");
        go.AddComponent<GameAchievement>();
        return go.AddComponent<AchieveMngr>();
    }

    /// <summary>The achievement list; its row prefab carries the row content beside its PrefabLink.</summary>
    static AchievementView AchievementScreen()
    {
        AchievementElement row = Asset(Prefab<AchievementElement>(e => e.gameObject.AddComponent<PrefabLink>()));
        return Prefab<AchievementView>(view =>
        {
            view.elementPrefab = row.gameObject;
            view.parentObj.AddComponent<UIGrid>();
        });
    }

    static AchievementElement Row(AchievementView view, string id)
    {
        string title = CDataMngr.GetString(CDataMngr.GetAchievementByID(id).m_strTitleIndex);
        return view.parentObj.GetComponentsInChildren<AchievementElement>().First(e => e.titleLabel.text == title);
    }

    [Fact]
    public void C7_AnUnlockedRoleCompletesItsAchievementAndItsRewardIsTakenFromTheList()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        AchieveMngr achievements = Achievements();
        PlayerLoop.RunFrames(1);

        Assert.True(user.UnlockRole("Role02"));
        Assert.Equal(AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        Assert.Equal(2, achievements.RewardCount);

        AchievementView view = AchievementScreen();
        PlayerLoop.RunFrames(1);
        AchievementElement row = Row(view, "ACH007");
        Assert.Equal("1/1", row.processLabel.text);
        Assert.Equal("1000", row.rewardCountLabel.text);
        Assert.True(row.GainObj.activeSelf);
        Assert.Equal(new[] { "ACH007", "ACH008", "ACH012" }, achievements.SortedList.Take(3).OrderBy(id => id));

        row.GainReward();
        Assert.Equal(2000, user.itemMngr.Count("Money_Gold"));
        Assert.Equal(AchievementState.E_STATE_COMPLETE_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        Assert.Equal(1, achievements.RewardCount);
        Assert.True(row.FinishedObj.activeSelf);
        Assert.False(row.GainObj.activeSelf);
    }

    [Fact]
    public void C7_SpentGoldAddsUpWhileARunsDistanceMustBeReachedInOneRun()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        Achievements();
        PlayerLoop.RunFrames(1);

        // ACH011: 2000 gold spent in all (magnet upgrades for 500 and 1000, a shield one for 500).
        user.itemMngr.Add("Money_Gold", 3000);
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        Assert.Equal(1500, user.AchieveContainer.GetValueByID("ACH011"));
        Assert.Equal(AchievementState.E_STATE_NOT_COMPLETE, user.AchieveContainer.GetStateByID("ACH011"));
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Shield").Execute());
        Assert.Equal(AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH011"));

        // ACH002: 1000 m in one run, checked every 2 s while running.
        Odometer.Reset();
        Game.gameState = GameState.Run;
        Odometer.Add(600);
        PlayerLoop.RunSeconds(2.5f);
        Assert.Equal(AchievementState.E_STATE_NOT_START, user.AchieveContainer.GetStateByID("ACH002"));
        Odometer.Add(500);
        PlayerLoop.RunSeconds(2.5f);
        Assert.Equal(AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH002"));
        Odometer.Reset();
    }

    [Fact]
    public void C7_AnAchievementRewardIsTakenOnce()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        AchieveMngr achievements = Achievements();
        PlayerLoop.RunFrames(1);
        user.UnlockRole("Role02");
        AchievementView view = AchievementScreen();
        PlayerLoop.RunFrames(1);
        Row(view, "ACH007").GainReward();
        Assert.Equal(2000, user.itemMngr.Count("Money_Gold"));

        // The same unlock heard again, and the list opened again: nothing more to take.
        user.events.NotifyRoleUnlock("Role02");
        Assert.Equal(AchievementState.E_STATE_COMPLETE_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        Assert.Equal(1, achievements.RewardCount);
        UnityEngine.Object.Destroy(view.gameObject);
        view = AchievementScreen();
        PlayerLoop.RunFrames(1);
        Assert.False(Row(view, "ACH007").GainObj.activeSelf);
        Assert.True(Row(view, "ACH007").FinishedObj.activeSelf);
        Assert.Equal(2000, user.itemMngr.Count("Money_Gold"));
    }

    static SettingView SettingScreen()
    {
        return Prefab<SettingView>(view =>
        {
            view.chineseSimpleObj = Prefab<LanguageUnit>().gameObject;
            view.chineseComplexObj = Prefab<LanguageUnit>().gameObject;
            view.englishObj = Prefab<LanguageUnit>().gameObject;
            view.japaneseObj = Prefab<LanguageUnit>().gameObject;
            view.koreanObj = Prefab<LanguageUnit>().gameObject;
            view.laotianObj = Prefab<LanguageUnit>().gameObject;
        });
    }

    [Fact]
    public void C13_SoundAndMusicSwitchesShowTheirStateStopTheirSourcesAndAreKeptInTheSave()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        new GameObject("Audio").AddComponent<AudioMngr>();
        AudioSource music = W<AudioSource>();
        music.clip = new AudioClip { name = "BGM_MainUI" };
        music.Play();
        AudioSource sound = W<AudioSource>();
        sound.clip = new AudioClip { name = "jump" };
        sound.Play();
        SettingView view = SettingScreen();
        PlayerLoop.RunFrames(1);
        Assert.Equal("Sound: on", view.audioEffectLabel.text);
        Assert.Equal("Music: on", view.audioMusicLabel.text);
        Assert.Equal("无", view.charNameLabel.text);

        view.AudioMusicOnClick();
        Assert.Equal("Music: off", view.audioMusicLabel.text);
        Assert.Equal("musicoff", view.audioMusicSprite.spriteName);
        Assert.False(user.option.enableBGM);
        Assert.False(music.isPlaying);
        Assert.True(sound.isPlaying);
        view.AuidoEffectOnClick();
        Assert.Equal("Sound: off", view.audioEffectLabel.text);
        Assert.False(sound.isPlaying);
        Assert.Equal(0, NGUITools.soundVolume);

        // The next autosave keeps them once saving is on (after the guide).
        user.enableSave = true;
        PlayerLoop.RunSeconds(16);
        PlayerLoop.Reset();
        NewUser();
        view = SettingScreen();
        PlayerLoop.RunFrames(1);
        Assert.Equal("Sound: off", view.audioEffectLabel.text);
        Assert.Equal("Music: off", view.audioMusicLabel.text);
        NGUITools.soundVolume = 1;
    }

    [Fact]
    public void C13_TheHelpTabListsTheHelpTable()
    {
        World.Reset();
        World.StartGame();
        SettingView view = SettingScreen();
        HelpUnit unit = Asset(Prefab<HelpUnit>(u => u.gameObject.AddComponent<PrefabLink>()));
        SettingHelpView help = Prefab<SettingHelpView>(h =>
        {
            h.transform.parent = view.helpObj.transform;
            h.gameObject.AddComponent<UITable>();
            h.unitPrefab = unit.gameObject;
        });
        PlayerLoop.RunFrames(1);
        Assert.False(view.helpObj.activeSelf);

        view.HelpOnClick();
        PlayerLoop.RunFrames(1);
        Assert.True(view.helpObj.activeSelf);
        Assert.Equal("yeqianxz", view.helpTabSprite.spriteName);
        HelpUnit[] units = help.GetComponentsInChildren<HelpUnit>();
        Assert.Equal(CDataMngr.GetHelpList().Select(id => CDataMngr.GetString(CDataMngr.GetHelpDataByID(id).m_strTitleIndex)), units.Select(u => u.titleLabel.text));
        Assert.Equal(CDataMngr.GetString("Help01_Text"), units[0].textLabel.text);
    }

    static UISprite[] AppIcons()
    {
        return Share.PACKAGE_NAME.Select(app =>
        {
            UISprite icon = W<UISprite>();
            icon.gameObject.AddComponent<BoxCollider>();
            return icon;
        }).ToArray();
    }

    [Fact]
    public void C13_SharingCallsTheSdkAndItsSuccessTellsTheServer()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        Assert.True(Login());
        Share share = Prefab<Share>();
        CommonMessagebox box = Prefab<CommonMessagebox>();
        box.name = "comMessageBox";
        UINavigationPage setting = Page("Setting");
        UINavigationPage settingShare = Page("Setting/SettingShare");
        UINavigation.main.Open("/Setting");
        SettingView view = SettingScreen();
        Assert.True(PlayerLoop.RunUntil(() => UINavigation.main.m_current == setting, 5));
        string snapshot = World.persistent + "/share.png";
        Assert.True(PlayerLoop.RunUntil(() => System.IO.File.Exists(snapshot), 5));
        Assert.Contains("CallStatic com.renledor.xiaoqi.XiaoQiUtil SaveImgFromPathToSDCard " + snapshot, AndroidJavaObject.calls);

        // The recommendation page: apps not installed are greyed out; WeiXin shares the web page.
        view.ShareOnClick();
        Assert.True(PlayerLoop.RunUntil(() => UINavigation.main.m_current == settingShare, 5));
        SettingShareInfo recommend = Prefab<SettingShareInfo>(s => s.ArrAppIconSprite = AppIcons());
        PlayerLoop.RunFrames(1);
        Assert.All(recommend.ArrAppIconSprite, icon => Assert.False(icon.GetComponent<BoxCollider>().enabled));
        recommend.ShareToWeiXin();
        string activity = "Call com.unity3d.player.UnityPlayer.currentActivity ";
        Assert.Equal(activity + "ShareToFriendCircleWebPage " + string.Join(" ", CDataMngr.GetString("Share_Title_GameRecommend"),
            CDataMngr.GetString("Share_Info_GameRecommend"), CDataMngr.GetString("Share_Url"), snapshot), AndroidJavaObject.calls.Last());

        // The score page after a run: the score in digit sprites, the distance, the picture shared.
        new GameObject("Score").AddComponent<GameScore>();
        PlayerLoop.RunFrames(1);
        GameScore.AddScore(305);
        Game.main.RecalcSummoryInfo(1);
        ShareSummaryInfo summary = Prefab<ShareSummaryInfo>(s =>
        {
            s.ArrScoreSprite = new[] { W<UISprite>(), W<UISprite>(), W<UISprite>(), W<UISprite>() };
            s.ArrAppIconSprite = AppIcons();
        });
        PlayerLoop.RunFrames(1);
        Assert.Equal(new[] { "s3", "s0", "s5", null }, summary.ArrScoreSprite.Select(d => d.spriteName));
        summary.ShareToQQZone();
        Assert.StartsWith(activity + "ShareToQQZone " + CDataMngr.GetString("Share_Title_GamePoint"), AndroidJavaObject.calls.Last());

        // The SDK's answer.
        share.OnShareSuccess("QQZone");
        Assert.True(Sent<NetMsg.C2GSShareNotifyData>(140, m => true));
        Assert.Equal("分享成功", box.msg_label.text);
    }

    static MainPropertyView HomeScreen()
    {
        return Prefab<MainPropertyView>(view =>
        {
            view.newMenuObj.AddComponent<TweenPosition>().enabled = false;
            view.popMenuObj.AddComponent<TweenPosition>().enabled = false;
        });
    }

    [Fact]
    public void C14_TheHomeScreenShowsBestScoreLevelMoneyExpAndBadgesAndItsMenuOpensAPage()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        user.info.BestScore = 1234;
        user.SetLevelName("Level01");
        Achievements();
        PlayerLoop.RunFrames(1);
        user.UnlockRole("Role02");
        UINavigationPage quest = Page("Quest");

        MainPropertyView home = HomeScreen();
        MoneyView money = Prefab<MoneyView>();
        ExpView exp = Prefab<ExpView>();
        ShortcutMenuUnit unit = Asset(Prefab<ShortcutMenuUnit>());
        CommonBgView header = Prefab<CommonBgView>(view =>
        {
            view.menuPrefab = unit.gameObject;
            view.menuList.AddComponent<TweenPosition>().enabled = false;
        });
        PlayerLoop.RunFrames(1);
        Assert.Equal("00001234", home.scoreLabel.text);
        Assert.Equal("Main Street", home.sceneNameLabel.text);
        Assert.True(home.hasAchievementRewardObj.activeSelf);
        Assert.True(home.newMenuObj.activeSelf);
        Assert.True(home.indicateShopObj.activeSelf);
        Assert.False(home.indicateTreasureObj.activeSelf);
        Assert.False(home.newMailObj.activeSelf);
        Assert.Equal("1000", money.goldLabel.text);
        Assert.Equal("50", money.diamondLabel.text);
        Assert.Equal("Lv 1", exp.currentLvLabel.text);

        user.itemMngr.Add("Money_Gold", 5);
        Assert.Equal("1005", money.goldLabel.text);
        PlayerLoop.RunSeconds(2);
        user.info.AddExp(50);
        Assert.Equal(string.Format("({0:P1})", 0.5f), exp.curPercentLabel.text);
        Assert.True(PlayerLoop.RunUntil(() => exp.expBarSprite.fillAmount == 0.5f, 3));

        ShortcutMenuUnit[] menu = header.menuParent.GetComponentsInChildren<ShortcutMenuUnit>();
        Assert.Equal(new[] { "UI_Main_001", "UI_Main_010", "UI_Main_003", "Treasure_Title1", "UI_Main_002", "UI_Main_011", "UI_Main_005", "UI_Main_004" }.Select(CDataMngr.GetString),
            menu.Select(m => m.nameLabel.text));
        header.OnMenuClick();
        menu[0].OnButtonClick();
        Assert.True(PlayerLoop.RunUntil(() => UINavigation.main.m_current == quest, 5));
    }

    [Fact]
    public void C14_BadgesFollowMailAndRewardsAtTheNextPollAndTheLevelFollowsALevelUp()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        Achievements();
        PlayerLoop.RunFrames(1);
        user.UnlockRole("Role02");
        MainPropertyView home = HomeScreen();
        ExpView exp = Prefab<ExpView>();
        AchievementView list = AchievementScreen();
        PlayerLoop.RunFrames(1);
        Assert.True(home.hasAchievementRewardObj.activeSelf);

        Row(list, "ACH007").GainReward();
        Row(list, "ACH008").GainReward();
        PlayerLoop.RunFrames(31);
        Assert.False(home.hasAchievementRewardObj.activeSelf);
        Assert.False(home.newMenuObj.activeSelf);

        user.m_mailbox.UpdateMail(new NetWork.Mail { m_n64MailID = 1, m_strTitle = "Hello" });
        PlayerLoop.RunFrames(31);
        Assert.True(home.newMailObj.activeSelf);
        Assert.True(home.newMenuObj.activeSelf);

        user.info.AddExp(150);
        Assert.Equal(2, user.info.level);
        Assert.True(PlayerLoop.RunUntil(() => exp.currentLvLabel.text == "LV 2", 5));
    }

    [Fact]
    public void C15_TheGmConsoleShowsTheDeviceAndItsButtonsGrantAndReset()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        QuestManager quests = Quests();
        AchieveMngr achievements = Achievements();
        ClientGM gm = Prefab<ClientGM>();
        PlayerLoop.RunFrames(10);
        Assert.Equal("型号：" + SystemInfo.deviceModel + "  系统：" + SystemInfo.operatingSystem, gm.sysinfo.text);
        Assert.Equal("未连接! ip=127.0.0.1,port=" + World.port, gm.userid.text);

        gm.GetGold();
        gm.GetDiamond();
        gm.GetChips();
        gm.LeveUp();
        Assert.Equal(101000, user.itemMngr.Count("Money_Gold"));
        Assert.Equal(100100, user.itemMngr.Count("Money_Diamond"));
        Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(1, user.itemMngr.Count("Treasure_Chip" + i)));
        Assert.Equal(2, user.info.level);
        Assert.True(Login());
        PlayerLoop.RunFrames(10);
        Assert.Equal("UID=" + user.UserID, gm.userid.text);

        int magnet = user.itemMngr.Get("Item_Magnet").level;
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        gm.ResetShop();
        Assert.Equal(magnet, user.itemMngr.Get("Item_Magnet").level);
        user.UnlockRole("Role02");
        gm.ResetRoles();
        Assert.False(user.GetRole("Role02").valid);
        gm.ResetTreasure();
        Assert.Equal(0, user.itemMngr.Count("Treasure_Chip1"));
        gm.ResetAchieve();
        Assert.Equal(AchievementState.E_STATE_NOT_START, user.AchieveContainer.GetStateByID("ACH007"));

        user.UnlockRole("Role02");
        gm.ResetAll();
        Assert.Equal(1000, user.itemMngr.Count("Money_Gold"));
        Assert.Equal(100, user.itemMngr.Count("Money_Diamond"));
        Assert.Equal(1, user.info.level);
        Assert.False(user.GetRole("Role02").valid);
        Assert.Equal(new[] { "Q001", "Q002" }, quests.questList.Take(2));
        Assert.Equal(0, achievements.RewardCount);
        Assert.False(user.enableSave);

        string save = System.IO.Path.Combine(World.persistent, "user.dat");
        System.IO.File.Delete(save);
        gm.CloseBeginerGuide();
        Assert.True(user.enableSave);
        Assert.True(System.IO.File.Exists(save));
    }
}
