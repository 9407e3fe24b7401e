using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using static World;

/// <summary>
/// Jobs C8–C12: the menu screens the game server feeds (mail, notices, logon award, weekday
/// competition, change name), opened in the first scene after its login, against World.server.
/// </summary>
public class ServerMenuTests
{
    [Fact]
    public void C8_TheInboxListsTheServersMailsAndAClaimAddsItsRewardOnce()
    {
        Screens.Login();
        mail_ui inbox = Screens.Inbox();
        Press(inbox.buttons[2]);
        Assert.True(Screens.Wait(() => inbox.mailroot.GetComponentsInChildren<mailitem_ui>().Length == 4));
        mailitem_ui welcome = inbox.mailroot.GetComponentsInChildren<mailitem_ui>().Single(m => m.title_label.text == "Welcome");
        Assert.Equal("500", welcome.rewardvalue_label.text);
        Assert.Equal("2024.3.1", welcome.sendtime_label.text);
        PlayerLoop.RunFrames(1);

        // A double tap: the server has removed the mail by the second claim, which fails (mailid -1).
        int gold = User.main.itemMngr.Count("Money_Gold");
        Press(welcome.GetMailButton);
        Press(welcome.GetMailButton);
        Assert.True(Screens.Wait(() => World.log.ToString().Contains("getmail error!!")));
        PlayerLoop.RunFrames(1);
        Assert.Equal(gold + 500, User.main.itemMngr.Count("Money_Gold"));
        Assert.Equal(3, User.main.m_mailbox.GetMailCount());
        Assert.Equal(new[] { "New runner", "Experience", "Treasure" }, inbox.mailroot.GetComponentsInChildren<mailitem_ui>().Select(m => m.title_label.text));
    }

    [Fact]
    public void C8_RoleExpAndTreasureMailsAreAppliedAsTheInboxDecodesThem()
    {
        Screens.Login();
        mail_ui inbox = Screens.Inbox();
        Press(inbox.buttons[2]);
        Assert.True(Screens.Wait(() => inbox.mailroot.GetComponentsInChildren<mailitem_ui>().Length == 4));
        PlayerLoop.RunFrames(1);
        Assert.False(User.main.GetRole("Role02").valid);
        Assert.Null(User.main.itemMngr.Find("Treasure_Compass"));
        int exp = User.main.info.exp;

        foreach (mailitem_ui mail in inbox.mailroot.GetComponentsInChildren<mailitem_ui>().Where(m => m.title_label.text != "Welcome"))
        {
            Press(mail.GetMailButton);
        }
        Assert.True(Screens.Wait(() => User.main.m_mailbox.GetMailCount() == 1));
        Assert.True(User.main.GetRole("Role02").valid);
        Assert.Equal(exp + 100, User.main.info.exp);
        Assert.NotNull(User.main.itemMngr.Find("Treasure_Compass"));
    }

    [Fact]
    public void C9_TheLoginsNoticesPopUpSystemFirstAndTheInboxListsThem()
    {
        Screens.Login(() => Fill(ViewAsset(UIViewId.UISystemNotice.ToString()).AddComponent<notice_ui>()));
        Assert.Equal("The weekly race is open.", User.main.GetNotice().Single().m_strNoticeText);
        Assert.Equal("The server is a local stand-in.", User.main.GetSystemNotice().Single().m_strNoticeText);

        // The award view's day cell moves the pop-up queue on once its reward is shown.
        PopWindowMngr.main.Next();
        notice_ui popup = null;
        Assert.True(Screens.Wait(() => null != (popup = Object.FindObjectOfType<notice_ui>())));
        PlayerLoop.RunFrames(1);
        Assert.Equal("System notice", popup.titlelabel.text);
        Assert.Equal("The server is a local stand-in.", popup.MsgLabel.text);
        Press(popup.IKnowButton);
        Assert.Equal("Notice", popup.titlelabel.text);
        Assert.Equal("The weekly race is open.", popup.MsgLabel.text);
        Press(popup.IKnowButton);
        Assert.True(Screens.Wait(() => null == Object.FindObjectOfType<notice_ui>()));

        // The inbox opens on its notice tab; a row opens the big notice; the first tab lists the system notices.
        mail_ui inbox = Screens.Inbox();
        Assert.True(Screens.Wait(() => inbox.noticeroot.GetComponentsInChildren<noticeitem_ui>().Length == 1));
        PlayerLoop.RunFrames(1);
        noticeitem_ui row = inbox.noticeroot.GetComponentsInChildren<noticeitem_ui>()[0];
        Assert.Equal("Weekly race", row.title_label.text);
        Press(row.ClickBar);
        Assert.True(inbox.BigNoticeRoot.activeSelf);
        Assert.Equal("Notice", inbox.BigNoticeRoot.GetComponent<notice_mailui>().titlelabel.text);
        Assert.Equal("The weekly race is open.", inbox.BigNoticeRoot.GetComponent<notice_mailui>().MsgLabel.text);
        Press(inbox.buttons[0]);
        Assert.Equal("Maintenance", inbox.systemnoticeroot.GetComponentsInChildren<noticeitem_ui>().Single().title_label.text);
    }

    [Fact]
    public void C10_AfterLoginTheAwardViewOpensAndApplyAddsTheServersReward()
    {
        Screens.Login(() =>
        {
            LogonAwardView asset = Fill(ViewAsset(UIViewId.UILogonAward.ToString()).AddComponent<LogonAwardView>());
            asset.arrAward = Enumerable.Range(1, 7).Select(day => Fill(Child(asset.gameObject, "Day" + day).AddComponent<LogonAwardUnit>()).gameObject).ToArray();
        });

        LogonAwardView award = null;
        Assert.True(Screens.Wait(() => null != (award = Object.FindObjectOfType<LogonAwardView>())));
        PlayerLoop.RunFrames(1);
        Assert.Equal(1, User.main.LogonAwardDay);
        Assert.Equal("200", award.arrAward[0].GetComponent<LogonAwardUnit>().countLabel.text);
        int gold = User.main.itemMngr.Count("Money_Gold");
        award.OnApplyClick();
        Assert.True(Screens.Wait(() => User.main.itemMngr.Count("Money_Gold") == gold + 200));
        Assert.True(award.arrAward[0].GetComponent<LogonAwardUnit>().flagObj.activeSelf);
        // Once the day's flag has slid in, the next pop-up of the queue opens.
        Assert.True(Screens.Wait(() => World.log.ToString().Contains("-------->Open UI:UISystemNotice")));
    }

    [Fact]
    public void C11_AContestIsListedDetailedJoinedAndItsResultSubmittedFromTheDeadView()
    {
        Screens.Login();
        MsgPop pop = Prefab<MsgPop>(p => p.popObj.AddComponent<TweenPosition>());
        competition_ui contests = Screens.Contests();
        // Told once, on the list's last entry: one row per activity.
        Assert.True(Screens.Wait(() => contests.itemroot.GetComponentsInChildren<competition_item_ui>().Length == 2));
        PlayerLoop.RunFrames(1);
        competition_item_ui[] items = contests.itemroot.GetComponentsInChildren<competition_item_ui>();
        Assert.Equal(new[] { "Distance race", "Score race" }, items.Select(i => i.activity_title.text));
        Assert.True(contests.changename.activeSelf);

        Press(items[0].info_button);
        competitiondetail_ui detail = null;
        Assert.True(Screens.Wait(() => null != (detail = Object.FindObjectOfType<competitiondetail_ui>())));
        PlayerLoop.RunFrames(1);
        Assert.Equal("Run as far as you can.", detail.up_label_desc.text);
        Assert.Equal("3000" + CDataMngr.GetString("Competition_Mi"), detail.mid_label_reward_condition2.text);
        Assert.Equal(string.Format(CDataMngr.GetString("Competition_Rank"), CDataMngr.GetString("Competition_NoRank")), detail.rank_label.text);

        // The run's world: its level manager (the level is not loaded here) and, once it has ended, its score.
        new GameObject("LevelMngr").AddComponent<LevelMngr>().enabled = false;
        Press(detail.join_button);
        Assert.True(Single<CompetitionCtrl>.main.isCompetition);
        try
        {
            GameScore score = new GameObject("GameScore").AddComponent<GameScore>();
            score.enabled = false;
            score.runDistance = 1500;
            DeadView dead = Prefab<DeadView>();
            Assert.True(Screens.Wait(() => dead.DescLabel.text == "1500 m more to reach the next contest goal."));
            NetMsg.C2GSSubmitWeekdayData sent = (NetMsg.C2GSSubmitWeekdayData)World.server.Received.Last(m => m.Type == 128).Message;
            Assert.Equal(("weekday01", 0, 1500), (sent.activityid, sent.acttype, sent.value));
            // The first goal reached: the server's notice pops up.
            Assert.True(Screens.Wait(() => pop.popObj.activeSelf));
            Assert.Equal(("Distance race", "Goal 1: 1000"), (pop.msgTitleLabel.text, pop.msgLabel.text));
        }
        finally
        {
            Single<CompetitionCtrl>.main.End();
        }
    }

    [Fact]
    public void C11_TheRankListsEachResultOnceAndABarOpensThatPlayersInfo()
    {
        Screens.Login();
        int first = User.main.DBID;
        Screens.Submit("weekday02", 2, 20000);
        Screens.Login();
        Screens.Submit("weekday02", 2, 12000);
        competition_ui contests = Screens.Contests();
        Assert.True(Screens.Wait(() => contests.itemroot.GetComponentsInChildren<competition_item_ui>().Length == 2));
        PlayerLoop.RunFrames(1);
        Press(contests.itemroot.GetComponentsInChildren<competition_item_ui>()[1].range_button);

        competition_rank_ui rank = null;
        Assert.True(Screens.Wait(() => null != (rank = Object.FindObjectOfType<competition_rank_ui>()) && rank.itemroot.transform.childCount > 0));
        PlayerLoop.RunFrames(1);
        // Told once, on the list's last entry: one bar per result.
        competition_rankbar_ui[] bars = rank.itemroot.GetComponentsInChildren<competition_rankbar_ui>();
        Assert.Equal(User.main.GetWeekdayActivityRank("weekday02").Count, bars.Length);
        Assert.Equal("Score race", rank.label_title.text);
        competition_rankbar_ui mine = bars.Single(b => b.sprite_bg.spriteName == "xuantiao674");
        Assert.Equal(string.Format(CDataMngr.GetString("Competition_Best"), 12000), mine.label_best_value.text);
        competition_rankbar_ui theirs = bars.Single(b => b.label_username.text == "Player" + first);
        Assert.True(Array.IndexOf(bars, theirs) < Array.IndexOf(bars, mine));

        // The card shows that player's role model: art that is not in the repository, a blank placeholder.
        ViewAsset("Role01");
        Press(theirs.gameObject);
        competition_info_ui info = null;
        Assert.True(Screens.Wait(() => null != (info = Object.FindObjectOfType<competition_info_ui>())));
        Assert.Equal(("Player" + first, "Score race", "20000"), (info.title_label.text, info.competition_name_label.text, info.competition_score_label.text));
    }

    [Fact]
    public void C8_C11_ListRepliesTellOnTheirLastEntryButMyResultsOnEach()
    {
        Screens.Login();
        Screens.Submit("weekday01", 0, 100);
        Screens.Submit("weekday02", 2, 100);
        List<(int, int)> told = new List<(int, int)>();
        User.main.net.RegMessageCallback((type, args) => told.Add((type, type == 101 ? User.main.m_mailbox.GetMailCount() : User.main.GetAllWeekdayActivityData().Count)));
        User.main.LoadMail();
        User.main.LoadWeekdayActivity();
        Assert.True(Screens.Wait(() => told.Count(t => t.Item1 == 131) == 2));
        Assert.Equal(new[] { (101, 4), (127, 2), (131, 2), (131, 2) }, told.Where(t => t.Item1 == 101 || t.Item1 == 127 || t.Item1 == 131));
    }

    [Fact]
    public void C12_TheContestsNamePopUpOffersNamesFromTheListAndKeepsTheAcceptedOne()
    {
        Screens.Login();
        competition_ui contests = Screens.Contests();
        Assert.True(Screens.Wait(() => contests.itemroot.GetComponentsInChildren<competition_item_ui>().Length == 2));
        PlayerLoop.RunFrames(1);
        Assert.True(contests.changename.activeSelf);
        Changename_UI popup = contests.changename.GetComponent<Changename_UI>();
        string[] names = File.ReadAllLines(Path.Combine(World.streaming, "data", "charname.txt"));
        Assert.Contains(popup.label_name.text, names);
        Press(popup.button_change);
        Assert.Contains(popup.label_name.text, names);

        string name = popup.label_name.text;
        Press(popup.button_OK);
        Assert.True(Screens.Wait(() => !contests.changename.activeSelf));
        Assert.Equal(name, User.main.info.CharName);
        Assert.Equal(name, contests.charname_label.text);
    }

    [Fact]
    public void C12_ANameAnotherPlayerHoldsIsRejectedAndNotKept()
    {
        string taken = "Runner " + Guid.NewGuid().ToString("N"), free = "Runner " + Guid.NewGuid().ToString("N");
        Screens.Login();
        SettingView setting = Screens.Settings();
        setting.charNameLabel.text = taken;
        setting.ChangeNameOnClick();
        Assert.True(Screens.Wait(() => User.main.info.CharName == taken));

        Screens.Login();
        setting = Screens.Settings();
        Assert.Equal("无", setting.charNameLabel.text);
        int told = 0;
        User.main.net.RegMessageCallback((type, args) => told += type == 2 ? 1 : 0);
        setting.charNameLabel.text = taken;
        setting.ChangeNameOnClick();
        setting.charNameLabel.text = free;
        setting.ChangeNameOnClick();
        Assert.True(Screens.Wait(() => User.main.info.CharName == free));
        Assert.Equal(1, told);
    }
}

/// <summary>
/// The screens' prefabs, which are not in the repository: each screen component on a view asset
/// (a navigation page shows it, as the scene's pages would), its widget fields set as the prefab
/// would set them: a GameObject field gets a child, a widget field a child carrying that widget.
/// </summary>
static class Screens
{
    /// <summary>
    /// A new player: the first scene (its views set up first), its login button pressed, up to the
    /// end of the login (the award view asked for).
    /// </summary>
    public static void Login(Action views = null)
    {
        World.Reset();
        World.StartGame();
        views?.Invoke();
        Assert.True(FirstScene.PressLogin());
        Assert.True(Wait(() => World.log.ToString().Contains("-------->Open UI:UILogonAward")));
    }

    public static bool Wait(Func<bool> done)
    {
        return PlayerLoop.RunUntil(done, 5);
    }

    /// <summary>A list row's prefab: a PrefabLink with the row's script on its first child.</summary>
    public static GameObject Row<T>(GameObject owner, Action<T> setup = null) where T : Component
    {
        GameObject row = Child(owner, typeof(T).Name);
        row.SetActive(false);
        row.AddComponent<PrefabLink>();
        T item = Fill(Child(row, "item").AddComponent<T>());
        setup?.Invoke(item);
        return row;
    }

    /// <summary>A navigation page at path whose view carries screen T; returns the asset's component.</summary>
    public static T Page<T>(string path, Action<T> setup = null) where T : Component
    {
        World.Page(path, "View" + path);
        T screen = ViewAsset("View" + path).AddComponent<T>();
        setup?.Invoke(screen);
        return Fill(screen);
    }

    /// <summary>Opens path and returns its live screen once it has started.</summary>
    public static T Open<T>(string path) where T : Component
    {
        UINavigation.main.Open(path);
        T screen = null;
        Assert.True(Wait(() => null != (screen = Object.FindObjectOfType<T>())));
        PlayerLoop.RunFrames(1);
        return screen;
    }

    /// <summary>A contest result, as DeadView submits it.</summary>
    public static void Submit(string activity, int type, int value)
    {
        int sent = World.server.Received.Count(m => m.Type == 128);
        User.main.CurWeekdayActivityID = activity;
        User.main.NotifyWeekdayCompetition(type, value);
        Assert.True(Wait(() => World.server.Received.Count(m => m.Type == 128) > sent));
    }

    /// <summary>The weekday competition's screens, opened as the home screen's contest button does.</summary>
    public static competition_ui Contests()
    {
        Page<competition_ui>("/pvp", pvp =>
        {
            pvp.prefeb_activity = Row<competition_item_ui>(pvp.gameObject, i =>
            {
                Labelled(i.join_button);
                i.activityicon.AddComponent<TextureLoader>();
            });
            pvp.changename = Fill(Child(pvp.gameObject, "changename").AddComponent<Changename_UI>()).gameObject;
            pvp.charicon = Child(pvp.gameObject, "charicon").AddComponent<TextureLoader>().gameObject;
        });
        competitiondetail_ui detail = Page<competitiondetail_ui>("/pvp/pvp_detail");
        Labelled(detail.join_button);
        foreach (GameObject icon in new[] { detail.up_left_icon, detail.mid_sprite_reward1, detail.mid_sprite_reward2, detail.mid_sprite_reward3, detail.dwn_sprite_rank_reward1, detail.dwn_sprite_rank_reward2, detail.dwn_sprite_rank_reward3 })
        {
            icon.AddComponent<TextureLoader>();
        }
        foreach (string path in new[] { "/pvp/pvp_rank", "/pvp/pvp_detail/pvp_rank" })
        {
            Page<competition_rank_ui>(path, r =>
            {
                r.prefeb_rank_obj = Row<competition_rankbar_ui>(r.gameObject, b => b.role_icon.AddComponent<TextureLoader>());
                r.info_ui = Row<competition_info_ui>(r.gameObject, i => i.role_show.AddComponent<RoomController>());
            });
        }
        return Open<competition_ui>("/pvp");
    }

    /// <summary>A button with its caption.</summary>
    static void Labelled(GameObject button)
    {
        Child(button, "label").AddComponent<UILabel>();
    }

    /// <summary>The settings screen, opened as the home screen's settings button does.</summary>
    public static SettingView Settings()
    {
        SettingView setting = Page<SettingView>("/Setting");
        foreach (GameObject language in new[] { setting.chineseSimpleObj, setting.chineseComplexObj, setting.englishObj, setting.japaneseObj, setting.koreanObj, setting.laotianObj })
        {
            Fill(language.AddComponent<LanguageUnit>());
        }
        return Open<SettingView>("/Setting");
    }

    /// <summary>The inbox, opened as the home screen's mail button does.</summary>
    public static mail_ui Inbox()
    {
        Page<mail_ui>("/mail", inbox =>
        {
            inbox.buttons = new[] { Child(inbox.gameObject, "system"), Child(inbox.gameObject, "notices"), Child(inbox.gameObject, "mails") };
            inbox.mail_prefeb = Row<mailitem_ui>(inbox.gameObject, m => m.reward_texture.AddComponent<TextureLoader>());
            inbox.notice_prefeb = Row<noticeitem_ui>(inbox.gameObject, n => n.reward_texture.AddComponent<TextureLoader>());
            inbox.BigNoticeRoot = Fill(Child(inbox.gameObject, "BigNotice").AddComponent<notice_mailui>()).gameObject;
            inbox.noticepannel = Child(inbox.gameObject, "noticepannel").AddComponent<UIPanel>().gameObject;
            inbox.mailpannel = Child(inbox.gameObject, "mailpannel").AddComponent<UIPanel>().gameObject;
            inbox.systemnoticepannel = Child(inbox.gameObject, "systemnoticepannel").AddComponent<UIPanel>().gameObject;
        });
        return Open<mail_ui>("/mail");
    }
}
