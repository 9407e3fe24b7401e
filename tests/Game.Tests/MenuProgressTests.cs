using System;
using System.Collections.Generic;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs C5–C7 and C13–C15: role carousel, quests, achievements, settings and share, the home
/// screen, the GM console; each screen built as its prefab would be, pressed as the player does.
/// </summary>
public class MenuProgressTests
{
    static User NewUser()
    {
        GameObject go = new GameObject("User");
        go.AddComponent<AssetConfig>().Load();
        go.AddComponent<NetWork.GSNet>();
        return go.AddComponent<User>();
    }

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

    static bool Login()
    {
        bool? result = null;
        new GameObject("login").AddComponent<AutoLogin>().Login(ok => result = ok);
        PlayerLoop.RunUntil(() => result.HasValue, 10);
        return result == true;
    }

    /// <summary>Whether the server stand-in gets a message of this type from this user within 5 s.</summary>
    static bool Sent<T>(int type, Func<T, bool> match)
    {
        return PlayerLoop.RunUntil(() => World.server.Received.Any(m => m.DbId == User.main.DBID && m.Type == type && match((T)m.Message)), 5);
    }

    /// <summary>A page of the navigation's page tree (scene data), under parent or the root page.</summary>
    static UINavigationPage Page(string name, UINavigationPage parent = null)
    {
        UINavigationPage page = W<UINavigationPage>(null != parent ? parent.gameObject : UINavigation.main.transform.Find("Root").gameObject);
        page.name = name;
        page.views = new string[0];
        return page;
    }

    /// <summary>
    /// The menu's player, which shows the current role's model: the default model in Resources,
    /// the role models by alias in the static asset list (no bundles). Only the model is used on
    /// the menu, so the player's run updates are off.
    /// </summary>
    static Player MenuPlayer()
    {
        Resources.Add("Role/RoleDefault", W<Animator>().gameObject);
        AssetStaticList list = Resources.Load<AssetStaticList>("StaticAssets");
        list.assets = list.assets.Concat(User.roleNames.Select(id =>
        {
            Animator model = W<Animator>(list.gameObject);
            model.name = id;
            return (UnityEngine.Object)model.gameObject;
        })).ToArray();
        GameObject go = new GameObject("Player");
        go.tag = "Player";
        Player player = go.AddComponent<Player>();
        player.enabled = false;
        return player;
    }

    static MainRoleSelectView RoleSelectView()
    {
        MainRoleSelectView view = new GameObject("MainRoleSelect").AddComponent<MainRoleSelectView>();
        view.m_parentDot = W<UIGrid>().gameObject;
        view.m_dotIns = W<UISprite>();
        view.m_HighlightDot = W<UISprite>();
        view.roleLockInfoLabel = W<UILabel>();
        view.roleUnlockInfoLabel = W<UILabel>();
        view.roleNameLabel = W<UILabel>();
        view.lockRoleObj = W<TweenPosition>().gameObject;
        view.unlockRoleObj = W<TweenPosition>().gameObject;
        view.moneyIconTex = W<UITexture>();
        view.moneyIconTex.gameObject.AddComponent<TextureLoader>();
        view.moneyCounLabel = W<UILabel>();
        view.buyLabel = W<UILabel>();
        view.indicateRoleName = W<UISprite>();
        return view;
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

        // The carousel's drag area passes NGUI's drag messages on to the view.
        UIDragMessage drag = new GameObject("DragArea").AddComponent<UIDragMessage>();
        drag.DragFunc = "OnPeopleDrag";
        drag.DragEndFunc = "OnPeopleDragEnd";
        drag.target = view.gameObject;
        drag.gameObject.SendMessage("OnDrag", new Vector2(-8, 0), SendMessageOptions.DontRequireReceiver);
        drag.gameObject.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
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

    static void Drag(MainRoleSelectView view, float dx)
    {
        UIDragMessage drag = view.GetComponent<UIDragMessage>() ?? view.gameObject.AddComponent<UIDragMessage>();
        drag.DragFunc = "OnPeopleDrag";
        drag.DragEndFunc = "OnPeopleDragEnd";
        drag.gameObject.SendMessage("OnDrag", new Vector2(dx, 0), SendMessageOptions.DontRequireReceiver);
        drag.gameObject.SendMessage("OnDragEnd", null, SendMessageOptions.DontRequireReceiver);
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
        QuestView view = new GameObject("QuestView").AddComponent<QuestView>();
        view.questItem = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            QuestItemView row = W<QuestItemView>(view.gameObject);
            row.textLabel = W<UILabel>(row.gameObject);
            row.expLabel = W<UILabel>(row.gameObject);
            row.costLabel = W<UILabel>(row.gameObject);
            row.costTex = W<TextureLoader>(row.gameObject).gameObject.AddComponent<UITexture>();
            row.completeFlag = W<UISprite>(row.gameObject).gameObject;
            row.processSprite = W<UISprite>(row.gameObject);
            row.completeBTObj = W<UIPlaySound>(row.gameObject).gameObject;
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
    public void C6_AQuestFinishedInARunIsSubmittedWhenTheQuestScreenOpens()
    {
        World.Reset();
        World.StartGame();
        User user = User.main;
        user.ClientType = (int)User.ClientTypeEnum.ENTER_SINGLE_MODE;
        QuestManager quests = Quests();
        PlayerLoop.RunFrames(1);

        Game.gameState = GameState.Run;
        user.info.AddExp(101);
        Assert.True(user.questContainer.GetQuest("Q002").Completed);
        Assert.Equal(1, user.info.exp);

        Game.gameState = GameState.Finish;
        Game.gameState = GameState.Menu;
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

    /// <summary>A texture whose file the prefab's TextureLoader fetches.</summary>
    static UITexture Texture(GameObject parent)
    {
        UITexture texture = W<UITexture>(parent);
        texture.gameObject.AddComponent<TextureLoader>();
        return texture;
    }

    static GameObject Child(GameObject parent)
    {
        return W<Transform>(parent).gameObject;
    }

    static AchieveMngr Achievements()
    {
        GameObject go = new GameObject("Achievement");
        go.AddComponent<GameAchievement>();
        return go.AddComponent<AchieveMngr>();
    }

    /// <summary>The achievement list; its row prefab carries the row content under its PrefabLink.</summary>
    static AchievementView AchievementScreen()
    {
        GameObject row = new GameObject("element");
        row.AddComponent<PrefabLink>();
        AchievementElement element = W<AchievementElement>(row);
        GameObject go = element.gameObject;
        element.processBarSprite = W<UISprite>(go);
        element.processLabel = W<UILabel>(go);
        element.rewardIconTex = Texture(go);
        element.rewardCountLabel = W<UILabel>(go);
        element.titleLabel = W<UILabel>(go);
        element.descLabel = W<UILabel>(go);
        element.iconTex = Texture(go);
        element.NotStartObj = Child(go);
        element.GainObj = Child(go);
        element.CannotGainObj = Child(go);
        element.FinishedObj = Child(go);
        element.RewardObj = Child(go);
        element.ProcessObj = Child(go);
        Resources.Add("AchievementElement", row);

        AchievementView view = new GameObject("AchievementView").AddComponent<AchievementView>();
        view.elementPrefab = row;
        view.parentObj = W<UIGrid>(view.gameObject).gameObject;
        return view;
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
}
