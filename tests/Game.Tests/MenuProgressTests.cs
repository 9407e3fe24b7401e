/*
 * Tests that play the menus as a player would. Each starts the game, presses named buttons or
 * drags, and checks labels, the state of User.main, item counts and the messages sent to the test
 * server. Login switches a test to online play, so actions are reported to the server and some
 * results wait for its reply; without it they apply at once. Restart reloads the game from the
 * save, so tests that need persistence turn saving on and save first. The managers reached through
 * `.main` and the static flags touched here are shared, so tests put back the statics they change.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs C5–C7 and C13–C15: role carousel, quests, achievements, settings and share, the home
/// screen, the GM console; each from the first scene, through the pages the player opens.
/// </summary>
public class MenuProgressTests
{
    [Fact]
    public void C5_DragToALockedRoleAndBuyItUnlocksItAndTellsTheServer()
    {
        StartGame();
        User user = User.main;
        // The carousel opens on the current role, Role01.
        MainRoleSelectView view = Shown<MainRoleSelectView>();
        Assert.Equal("Role01", user.currentRoleId);
        Assert.Equal("Sprinter", view.roleNameLabel.text);

        // A drag of -8 moves one role forward. Only the preview, Player.main.roleName, changes;
        // the current role stays until bought.
        Drag("DragArea", -8, 0);
        Assert.Equal("Collector", view.roleNameLabel.text);
        Assert.Equal("50", view.moneyCounLabel.text);
        Assert.Equal("Role02", Player.main.roleName);
        Assert.Equal("Role01", user.currentRoleId);

        // The test logs in first so the unlock is sent to the server.
        Login();
        Press("OnBuyClick");
        Assert.Equal(1, user.GetRole("Role02").level);
        // The unlock costs 50 of the starting 100 diamonds: 100 − 50 = 50.
        Assert.Equal(50, Count("Money_Diamond"));
        Assert.Equal("Role02", user.currentRoleId);
        Assert.True(Sent<NetMsg.C2GSUnlockCharacterNotifyData>(111, m => m.roleid == "Role02"));
    }

    [Fact]
    public void C5_TheCarouselStopsAtItsEndsAndAShortUnlockOpensTheDiamondShop()
    {
        StartGame();
        User user = User.main;
        MainRoleSelectView view = Shown<MainRoleSelectView>();

        // A drag of +5 at the first role stays there, and two drags of −5 stop at Collector, the
        // last role.
        Drag("DragArea", 5, 0);
        Assert.Equal("Sprinter", view.roleNameLabel.text);
        Drag("DragArea", -5, 0);
        Drag("DragArea", -5, 0);
        Assert.Equal("Collector", view.roleNameLabel.text);
        Drag("DragArea", 5, 0);
        Assert.Equal("Sprinter", view.roleNameLabel.text);
        Drag("DragArea", -5, 0);

        user.itemMngr.Remove("Money_Diamond");
        // 49 diamonds is one short of the 50 price.
        user.itemMngr.Add("Money_Diamond", 49);
        Press("OnBuyClick");
        Assert.False(user.GetRole("Role02").valid);
        Assert.Equal(49, Count("Money_Diamond"));
        Assert.Equal("Role01", user.currentRoleId);
        // A failed buy stores tab 1 in PlayerPrefs and opens the shop on it.
        Assert.Equal(1, PlayerPrefs.GetInt("ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT", -1));
        Assert.True(Opened("shop"));
    }

    [Fact]
    public void C5_ASavedRoleListIsRefreshedFromTheRoleTableOnLoad()
    {
        StartGame();
        User user = User.main;
        // The list is cast so it can be edited in place before saving.
        List<Role> roles = (List<Role>)user.roles;
        roles.Clear();
        roles.Add(new Role("Role01", 0));
        roles.Add(new Role("Retired", 2));
        user.currentRoleId = "Retired";
        user.itemMngr.Add("Money_Gold", 5);
        // An item of the table's Other type is kept as a counter.
        user.itemMngr.Add("Money_RMB", 3);
        user.enableSave = true;
        user.ForceSave();

        Restart();
        User again = User.main;
        // 1005 is the starting 1000 gold plus the 5 added.
        Assert.Equal(1005, again.itemMngr.Count("Money_Gold"));
        Assert.Equal(3, again.itemMngr.Count("Money_RMB"));
        // "Retired" is not in the role table and is dropped. Role01 is reset to level 1, and
        // Role02 is added at level 0.
        Assert.Equal(new[] { "Role01:1", "Role02:0" }, again.roles.Select(r => r.id + ":" + r.level));
        // The current role pointed at the dropped one, so it falls back to Role01.
        Assert.Equal("Role01", again.currentRoleId);
    }

    [Fact]
    public void C6_QuestsFillToFourProgressAndAQuickCompleteCostsDiamondsAndGivesExpOffline()
    {
        StartGame();
        User user = User.main;
        // The single-player client type makes quest rewards apply offline.
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
        // A player whose list holds Q005: the manager fills the rest as it does at its start.
        QuestManager quests = QuestManager.main;
        user.questContainer.quests.Clear();
        user.questContainer.AddQuest("Q005");
        quests.Init();
        Press("OnEnterQuest");
        QuestView view = Shown<QuestView>();
        // Q005 stays first, followed by the certain quests Q001 and Q002. One more fills the list
        // to four.
        Assert.Equal(new[] { "Q005", "Q001", "Q002" }, quests.questList.Take(3));
        Assert.Equal(4, quests.questList.Count);
        QuestItemView row = view.questItem[0].GetComponent<QuestItemView>();
        Assert.Equal("Spend 1000 gold.", row.textLabel.text);
        Assert.Equal("EXP+30", row.expLabel.text);
        Assert.Equal("5", row.costLabel.text);

        // The magnet upgraded in the shop spends 500 gold: half of the quest.
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        Assert.Equal(500, user.questContainer.GetQuest("Q005").CurValue);

        Press("questItem0/completeBTObj/OnQuikComplete");
        // Trace: 100 − 5 = 95 diamonds, and the 30 exp is given at once offline.
        Assert.Equal(95, Count("Money_Diamond"));
        Assert.Equal(30, user.info.exp);
        Assert.True(row.completeFlag.activeSelf);
        Assert.Null(user.questContainer.GetQuest("Q005"));
        // The row slides out and comes back with the quest that took the place of the finished one.
        string next = user.questContainer.quests[0].QuestID;
        Assert.True(Wait(() => row.textLabel.text == CDataMngr.GetString(CDataMngr.GetQuestData(next).m_strTextIndex)));
        Assert.Equal(4, quests.questList.Count);
    }

    [Fact]
    public void C6_AFinishedQuestGivesItsExpOnceWhenTheQuestScreenOpens()
    {
        StartGame();
        User user = User.main;
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;

        Assert.Equal(GameState.Menu, Game.gameState);
        // At level 1, 101 exp levels the player up and leaves 1, which completes Q002.
        user.info.AddExp(101);
        Assert.True(user.questContainer.GetQuest("Q002").Completed);
        Assert.Equal(1, user.info.exp);

        Press("OnEnterQuest");
        QuestView view = Shown<QuestView>();
        // Opening the screen pays Q002's 20 exp once: 1 + 20 = 21.
        Assert.Equal(21, user.info.exp);
        Assert.Null(user.questContainer.GetQuest("Q002"));
        Assert.True(view.questItem[0].GetComponent<QuestItemView>().completeFlag.activeSelf);
        Assert.All(view.questItem, row => Assert.NotEqual("", row.GetComponent<QuestItemView>().textLabel.text));
    }

    [Fact]
    public void C6_TheFillerTakesCertainQuestsFirstThenWeightedOnesOfThePlayersLevel()
    {
        StartGame();
        User user = User.main;
        QuestManager quests = QuestManager.main;
        string[] weighted = { "Q003", "Q004", "Q005", "Q006", "Q007", "Q008", "Q009", "Q011" };
        List<string> list = quests.questList.ToList();
        Assert.Equal(new[] { "Q001", "Q002" }, list.Take(2));
        // The two slots after the certain quests come from the weighted pool, in any order.
        Assert.Subset(weighted.ToHashSet(), list.Skip(2).ToHashSet());
        Assert.Equal(4, list.Distinct().Count());

        // A certain quest is given once: its replacement is a weighted one.
        string next = quests.GetNewQuest(0, "Q001");
        Assert.Contains(next, weighted);
        Assert.DoesNotContain(next, list);
        // The replaced quest is marked invalid, so it is not handed out again.
        Assert.True(user.questContainer.CheckInvalidQuest("Q001"));

        // With the level-1 pool used up, a level-3 player gets the quests of level 3 only.
        user.questContainer.quests.Clear();
        foreach (string id in weighted)
        {
            user.questContainer.SetInvalidQuest(id);
        }
        // Every weighted level-1 quest is now invalid, and the level is raised to 3.
        user.info.level = 3;
        quests.Init();
        Assert.Equal("Q002", quests.questList[0]);
        // The order of the two is random, so they are sorted before comparing.
        Assert.Equal(new[] { "Q010", "Q012" }, quests.questList.Skip(1).OrderBy(id => id));
    }

    [Fact]
    public void C6_AQuickCompleteOnlineTakesTheServersExpAndWithoutDiamondsOffersThePackage()
    {
        StartGame();
        User user = User.main;
        Login();
        QuestManager quests = QuestManager.main;

        // Online, a quick complete takes the diamonds at once but sends the exp to the server
        // (message 104, value 20) instead of adding it.
        Assert.Equal(0, quests.VipCompleteQuest("Q001"));
        Assert.Equal(95, Count("Money_Diamond"));
        Assert.Equal(0, user.info.exp);
        Assert.True(Sent<NetMsg.C2GSTaskSubmitData>(104, m => m.taskid == "Q001" && m.value == 20));
        // The exp arrives only with the server's answer.
        Assert.True(Wait(() => user.info.exp == 20));

        user.itemMngr.Remove("Money_Diamond");
        Press("OnEnterQuest");
        QuestView view = Shown<QuestView>();
        // The row is found by its text, since the rows' order is not fixed.
        QuestItemView row = view.questItem.Select(go => go.GetComponent<QuestItemView>()).First(r => r.textLabel.text == "Reach the next player level.");
        Press(row.name + "/completeBTObj/OnQuikComplete");
        Assert.False(user.questContainer.GetQuest("Q002").Completed);
        // With no diamonds, the quest stays open and the package page opens.
        Assert.Contains("-------->Open UI:UIPackage", log.ToString());
    }

    /// <summary>The row of the open achievement list that shows this achievement.</summary>
    static AchievementElement Row(string id)
    {
        // Rows are matched by their shown title, because their order in the list is not by ID.
        string title = CDataMngr.GetString(CDataMngr.GetAchievementByID(id).m_strTitleIndex);
        return Shown<AchievementView>().parentObj.GetComponentsInChildren<AchievementElement>().First(e => e.titleLabel.text == title);
    }

    static void GainReward(string id)
    {
        Press(Row(id).name + "/GainObj/GainReward");
    }

    [Fact]
    public void C7_AnUnlockedRoleCompletesItsAchievementAndItsRewardIsTakenFromTheList()
    {
        StartGame();
        User user = User.main;
        AchieveMngr achievements = AchieveMngr.main;

        Assert.True(user.UnlockRole("Role02"));
        Assert.Equal(AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        // Two rewards are waiting after the unlock; ACH007 is one of them.
        Assert.Equal(2, achievements.RewardCount);

        Press("OnEnterAchievement");
        AchievementElement row = Row("ACH007");
        Assert.Equal("1/1", row.processLabel.text);
        Assert.Equal("1000", row.rewardCountLabel.text);
        Assert.True(row.GainObj.activeSelf);
        // Only which three IDs come first is checked; their order is not.
        Assert.Equal(new[] { "ACH007", "ACH008", "ACH012" }, achievements.SortedList.Take(3).OrderBy(id => id));

        GainReward("ACH007");
        // The 1000-gold reward on the starting 1000 gives 2000.
        Assert.Equal(2000, Count("Money_Gold"));
        Assert.Equal(AchievementState.E_STATE_COMPLETE_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        Assert.Equal(1, achievements.RewardCount);
        Assert.True(row.FinishedObj.activeSelf);
        Assert.False(row.GainObj.activeSelf);
    }

    [Fact]
    public void C7_SpentGoldAddsUpWhileARunsDistanceMustBeReachedInOneRun()
    {
        StartGame();
        User user = User.main;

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
        // 2.5 s covers one 2 s check. At 600 m the achievement has not even started.
        PlayerLoop.RunSeconds(2.5f);
        Assert.Equal(AchievementState.E_STATE_NOT_START, user.AchieveContainer.GetStateByID("ACH002"));
        // 600 + 500 = 1100 m in the same run passes 1000.
        Odometer.Add(500);
        PlayerLoop.RunSeconds(2.5f);
        Assert.Equal(AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH002"));
        Odometer.Reset();
    }

    [Fact]
    public void C7_AnAchievementRewardIsTakenOnce()
    {
        StartGame();
        User user = User.main;
        user.UnlockRole("Role02");
        Press("OnEnterAchievement");
        GainReward("ACH007");
        Assert.Equal(2000, Count("Money_Gold"));

        // The same unlock heard again, and the list opened again: nothing more to take.
        user.events.NotifyRoleUnlock("Role02");
        Assert.Equal(AchievementState.E_STATE_COMPLETE_GAIN_REWARD, user.AchieveContainer.GetStateByID("ACH007"));
        Assert.Equal(1, AchieveMngr.main.RewardCount);
        Home();
        Press("OnEnterAchievement");
        Assert.False(Row("ACH007").GainObj.activeSelf);
        Assert.True(Row("ACH007").FinishedObj.activeSelf);
        Assert.Equal(2000, Count("Money_Gold"));
    }

    [Fact]
    public void C13_SoundAndMusicSwitchesShowTheirStateStopTheirSourcesAndAreKeptInTheSave()
    {
        StartGame();
        User user = User.main;
        AudioSource music = Find<BGMMngr>().source;
        Assert.True(music.isPlaying);
        Press("OnEnterSetting");
        SettingView view = Shown<SettingView>();
        Assert.Equal("Sound: on", view.audioEffectLabel.text);
        Assert.Equal("Music: on", view.audioMusicLabel.text);
        Assert.Equal("无", view.charNameLabel.text);

        Press("AudioMusicOnClick");
        Assert.Equal("Music: off", view.audioMusicLabel.text);
        Assert.Equal("musicoff", view.audioMusicSprite.spriteName);
        Assert.False(user.option.enableBGM);
        Assert.False(music.isPlaying);
        Press("AuidoEffectOnClick");
        Assert.Equal("Sound: off", view.audioEffectLabel.text);
        // The sound switch sets NGUITools.soundVolume, a static value, which the test puts back to
        // 1 at its end.
        Assert.Equal(0, NGUITools.soundVolume);

        // The next autosave keeps them once saving is on (after the guide).
        user.enableSave = true;
        // Sixteen seconds let the autosave run once saving is on; Restart then reads that save.
        PlayerLoop.RunSeconds(16);
        Restart();
        Press("OnEnterSetting");
        view = Shown<SettingView>();
        Assert.Equal("Sound: off", view.audioEffectLabel.text);
        Assert.Equal("Music: off", view.audioMusicLabel.text);
        NGUITools.soundVolume = 1;
    }

    [Fact]
    public void C13_TheHelpTabListsTheHelpTable()
    {
        StartGame();
        Press("OnEnterSetting");
        SettingView view = Shown<SettingView>();
        Assert.False(view.helpObj.activeSelf);

        Press("HelpOnClick");
        // One frame lets the help tab show before its state is read.
        PlayerLoop.RunFrames(1);
        Assert.True(view.helpObj.activeSelf);
        Assert.Equal("yeqianxz", view.helpTabSprite.spriteName);
        HelpUnit[] units = view.helpObj.GetComponentsInChildren<HelpUnit>();
        // Titles appear in the help table's order.
        Assert.Equal(CDataMngr.GetHelpList().Select(id => CDataMngr.GetString(CDataMngr.GetHelpDataByID(id).m_strTitleIndex)), units.Select(u => u.titleLabel.text));
        Assert.Equal(CDataMngr.GetString("Help01_Text"), units[0].textLabel.text);
    }

    [Fact]
    public void C13_SharingCallsTheSdkAndItsSuccessTellsTheServer()
    {
        StartGame();
        Login();
        Press("OnEnterSetting");
        Assert.True(Opened("Setting"));
        string snapshot = persistent + "/share.png";
        // Opening the settings page writes a snapshot and passes its path to an Android static
        // call. AndroidJavaObject.calls records each call as text.
        Assert.True(Wait(() => File.Exists(snapshot)));
        Assert.Contains("CallStatic com.renledor.xiaoqi.XiaoQiUtil SaveImgFromPathToSDCard " + snapshot, AndroidJavaObject.calls);

        // The recommendation page: apps not installed are greyed out; WeiXin shares the web page.
        Press("ShareOnClick");
        Assert.True(Opened("SettingShare"));
        SettingShareInfo recommend = Shown<SettingShareInfo>();
        // Every recommended app's collider is disabled.
        Assert.All(recommend.ArrAppIconSprite, icon => Assert.False(icon.GetComponent<BoxCollider>().enabled));
        Press("ShareToWeiXin");
        string activity = "Call com.unity3d.player.UnityPlayer.currentActivity ";
        // The arguments are joined by spaces: title, text, URL and the snapshot path.
        Assert.Equal(activity + "ShareToFriendCircleWebPage " + string.Join(" ", CDataMngr.GetString("Share_Title_GameRecommend"),
            CDataMngr.GetString("Share_Info_GameRecommend"), CDataMngr.GetString("Share_Url"), snapshot), AndroidJavaObject.calls.Last());
        Press("ShareToQQZone");
        Assert.StartsWith(activity + "ShareToQQZone " + CDataMngr.GetString("Share_Title_GameRecommend"), AndroidJavaObject.calls.Last());

        // The SDK's answer.
        Find<Share>().OnShareSuccess("QQZone");
        Assert.True(Sent<NetMsg.C2GSShareNotifyData>(140, m => true));
        Assert.Equal("分享成功", Find<CommonMessagebox>().msg_label.text);
    }

    [Fact]
    public void C14_TheHomeScreenShowsBestScoreLevelMoneyExpAndBadgesAndItsMenuOpensAPage()
    {
        StartGame();
        User user = User.main;
        user.info.BestScore = 1234;
        user.SetLevelName("Level01");
        user.UnlockRole("Role02");

        // The home page as the player comes back to it.
        Press("OnEnterSetting");
        Assert.True(Opened("Setting"));
        MainPropertyView home = Home();
        MoneyView money = Find<MoneyView>();
        ExpView exp = Find<ExpView>();
        // The best score is padded to eight digits.
        Assert.Equal("00001234", home.scoreLabel.text);
        Assert.Equal("Main Street", home.sceneNameLabel.text);
        Assert.True(home.hasAchievementRewardObj.activeSelf);
        Assert.True(home.newMenuObj.activeSelf);
        Assert.True(home.indicateShopObj.activeSelf);
        Assert.False(home.indicateTreasureObj.activeSelf);
        Assert.False(home.newMailObj.activeSelf);
        // Gold is the starting 1000, and diamonds are 50 after the 50-diamond unlock.
        Assert.Equal("1000", money.goldLabel.text);
        Assert.Equal("50", money.diamondLabel.text);
        Assert.Equal("Lv 1", exp.currentLvLabel.text);

        user.itemMngr.Add("Money_Gold", 5);
        Assert.Equal("1005", money.goldLabel.text);
        PlayerLoop.RunSeconds(2);
        user.info.AddExp(50);
        // At level 1, 50 exp is half of the 100 needed, shown with format P1. The bar then fills
        // to 0.5.
        Assert.Equal(string.Format("({0:P1})", 0.5f), exp.curPercentLabel.text);
        Assert.True(Wait(() => exp.expBarSprite.fillAmount == 0.5f, 3));

        // The header of the other pages and its shortcut menu.
        Press("OnEnterSetting");
        CommonBgView header = Shown<CommonBgView>();
        ShortcutMenuUnit[] menu = header.menuParent.GetComponentsInChildren<ShortcutMenuUnit>(true);
        Assert.Equal(new[] { "UI_Main_001", "UI_Main_010", "UI_Main_003", "Treasure_Title1", "UI_Main_002", "UI_Main_011", "UI_Main_005", "UI_Main_004" }.Select(CDataMngr.GetString),
            menu.Select(m => m.nameLabel.text));
        Press("OnMenuClick");
        // The first shortcut, the quests entry, opens the Quest page.
        Press("ShortcutMenuUnit(Clone)[0]/OnButtonClick");
        Assert.True(Opened("Quest"));
    }

    [Fact]
    public void C14_BadgesFollowMailAndRewardsAtTheNextPollAndTheLevelFollowsALevelUp()
    {
        StartGame();
        User user = User.main;
        user.UnlockRole("Role02");
        MainPropertyView home = Find<MainPropertyView>();
        // The badges refresh on a poll, and 31 frames give room for one.
        PlayerLoop.RunFrames(31);
        Assert.True(home.hasAchievementRewardObj.activeSelf);

        Press("OnEnterAchievement");
        GainReward("ACH007");
        GainReward("ACH008");
        home = Home();
        ExpView exp = Find<ExpView>();
        PlayerLoop.RunFrames(31);
        Assert.False(home.hasAchievementRewardObj.activeSelf);
        // With both rewards taken and no mail, the menu badge goes off as well.
        Assert.False(home.newMenuObj.activeSelf);

        user.m_mailbox.UpdateMail(new NetWork.Mail { m_n64MailID = 1, m_strTitle = "Hello" });
        PlayerLoop.RunFrames(31);
        Assert.True(home.newMailObj.activeSelf);
        Assert.True(home.newMenuObj.activeSelf);

        // 150 exp passes the 100 needed for level 2.
        user.info.AddExp(150);
        Assert.Equal(2, user.info.level);
        Assert.True(Wait(() => exp.currentLvLabel.text == "LV 2"));
    }

    [Fact]
    public void C15_TheGmConsoleShowsTheDeviceAndItsButtonsGrantAndReset()
    {
        StartGame();
        User user = User.main;
        ClientGM gm = Find<ClientGM>();
        PlayerLoop.RunFrames(10);
        Assert.Equal("型号：" + SystemInfo.deviceModel + "  系统：" + SystemInfo.operatingSystem, gm.sysinfo.text);
        // Before login, the console shows the address it is not connected to.
        Assert.Equal("未连接! ip=127.0.0.1,port=" + port, gm.userid.text);

        Press("GetGold");
        Press("GetDiamond");
        Press("GetChips");
        Press("LeveUp");
        // Trace: gold 1000 + 100000, diamonds 100 + 100000, one chip of each of the 11 kinds, and
        // level 2.
        Assert.Equal(101000, Count("Money_Gold"));
        Assert.Equal(100100, Count("Money_Diamond"));
        Assert.All(Enumerable.Range(1, 11), i => Assert.Equal(1, Count("Treasure_Chip" + i)));
        Assert.Equal(2, user.info.level);
        Login();
        PlayerLoop.RunFrames(10);
        Assert.Equal("UID=" + user.UserID, gm.userid.text);

        int magnet = user.itemMngr.Get("Item_Magnet").level;
        Assert.True(user.itemMngr.GetSceneItemUpgradeController("Item_Magnet").Execute());
        Press("ResetShop");
        // ResetShop puts the magnet back to its level before the upgrade.
        Assert.Equal(magnet, user.itemMngr.Get("Item_Magnet").level);
        user.UnlockRole("Role02");
        Press("ResetRoles");
        Assert.False(user.GetRole("Role02").valid);
        Press("ResetTreasure");
        Assert.Equal(0, Count("Treasure_Chip1"));
        Press("ResetAchieve");
        Assert.Equal(AchievementState.E_STATE_NOT_START, user.AchieveContainer.GetStateByID("ACH007"));

        user.UnlockRole("Role02");
        Press("ResetAll");
        Assert.Equal(1000, Count("Money_Gold"));
        Assert.Equal(100, Count("Money_Diamond"));
        Assert.Equal(1, user.info.level);
        Assert.False(user.GetRole("Role02").valid);
        Assert.Equal(new[] { "Q001", "Q002" }, QuestManager.main.questList.Take(2));
        Assert.Equal(0, AchieveMngr.main.RewardCount);
        // ResetAll puts back the starting values and turns saving off.
        Assert.False(user.enableSave);

        string save = Path.Combine(persistent, "user.dat");
        // The save is deleted first, so its presence afterwards shows that closing the guide turns
        // saving on and writes at once.
        File.Delete(save);
        Press("CloseBeginerGuide");
        Assert.True(user.enableSave);
        Assert.True(File.Exists(save));
    }
}
