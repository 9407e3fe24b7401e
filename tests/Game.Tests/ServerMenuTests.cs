using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs C8–C12: the menu screens the game server feeds (mail, notices, logon award, weekday
/// competition, change name), reached from the home page of the first scene after its login,
/// against World.server.
/// </summary>
public class ServerMenuTests
{
    [Fact]
    public void C8_TheInboxListsTheServersMailsAndAClaimAddsItsRewardOnce()
    {
        mail_ui inbox = Open<mail_ui>("OnEnterMail");
        Press("mails");
        Assert.True(Wait(() => Rows<mailitem_ui>(inbox.mailroot).Length == 4));
        PlayerLoop.RunFrames(1);
        mailitem_ui welcome = Rows<mailitem_ui>(inbox.mailroot).Single(m => m.title_label.text == "Welcome");
        Assert.Equal("500", welcome.rewardvalue_label.text);
        Assert.Equal("2024.3.1", welcome.sendtime_label.text);

        // A double tap: the server has removed the mail by the second claim, which fails (mailid -1).
        int gold = Count("Money_Gold");
        Press(At(welcome, "GetMailButton"));
        Press(At(welcome, "GetMailButton"));
        Assert.True(Wait(() => log.ToString().Contains("getmail error!!")));
        PlayerLoop.RunFrames(1);
        Assert.Equal(gold + 500, Count("Money_Gold"));
        Assert.Equal(3, User.main.m_mailbox.GetMailCount());
        Assert.Equal(new[] { "New runner", "Experience", "Treasure" }, Rows<mailitem_ui>(inbox.mailroot).Select(m => m.title_label.text));
    }

    [Fact]
    public void C8_RoleExpAndTreasureMailsAreAppliedAsTheInboxDecodesThem()
    {
        mail_ui inbox = Open<mail_ui>("OnEnterMail");
        Press("mails");
        Assert.True(Wait(() => Rows<mailitem_ui>(inbox.mailroot).Length == 4));
        PlayerLoop.RunFrames(1);
        Assert.False(User.main.GetRole("Role02").valid);
        Assert.Null(User.main.itemMngr.Find("Treasure_Compass"));
        int exp = User.main.info.exp;

        foreach (mailitem_ui mail in Rows<mailitem_ui>(inbox.mailroot).Where(m => m.title_label.text != "Welcome"))
        {
            Press(At(mail, "GetMailButton"));
        }
        Assert.True(Wait(() => User.main.m_mailbox.GetMailCount() == 1));
        Assert.True(User.main.GetRole("Role02").valid);
        Assert.Equal(exp + 100, User.main.info.exp);
        // A treasure the player lacks is added and upgraded once.
        Assert.Equal(1, User.main.itemMngr.Find("Treasure_Compass").level);
    }

    [Fact]
    public void C9_TheLoginsNoticesPopUpSystemFirstAndTheInboxListsThem()
    {
        StartGame();
        Login();
        Assert.Equal("The weekly race is open.", User.main.GetNotice().Single().m_strNoticeText);
        Assert.Equal("The server is a local stand-in.", User.main.GetSystemNotice().Single().m_strNoticeText);

        // The award view's day cell moves the pop-up queue on once the claimed reward is shown.
        Press("OnApplyClick");
        notice_ui popup = Shown<notice_ui>();
        Assert.Equal("System notice", popup.titlelabel.text);
        Assert.Equal("The server is a local stand-in.", popup.MsgLabel.text);
        Press("IKnowButton");
        Assert.Equal("Notice", popup.titlelabel.text);
        Assert.Equal("The weekly race is open.", popup.MsgLabel.text);
        Press("IKnowButton");
        Assert.True(Wait(() => null == Find<notice_ui>()));

        // The inbox opens on its notice tab; a row opens the big notice; the first tab lists the system notices.
        mail_ui inbox = Open<mail_ui>("OnEnterMail", false);
        Assert.True(Wait(() => Rows<noticeitem_ui>(inbox.noticeroot).Length == 1));
        PlayerLoop.RunFrames(1);
        Assert.Equal("Weekly race", Rows<noticeitem_ui>(inbox.noticeroot)[0].title_label.text);
        Press("noticeroot/noticeitem_ui(Clone)/item/ClickBar");
        Assert.True(inbox.BigNoticeRoot.activeSelf);
        Assert.Equal("Notice", inbox.BigNoticeRoot.GetComponent<notice_mailui>().titlelabel.text);
        Assert.Equal("The weekly race is open.", inbox.BigNoticeRoot.GetComponent<notice_mailui>().MsgLabel.text);
        Press("system");
        Assert.Equal("Maintenance", Rows<noticeitem_ui>(inbox.systemnoticeroot).Single().title_label.text);
    }

    [Fact]
    public void C10_AfterLoginTheAwardViewOpensAndApplyAddsTheServersReward()
    {
        StartGame();
        Login();
        LogonAwardView award = Shown<LogonAwardView>();
        Assert.Equal(1, User.main.LogonAwardDay);
        Assert.Equal("200", award.arrAward[0].GetComponent<LogonAwardUnit>().countLabel.text);
        int gold = Count("Money_Gold");
        Press("ApplyBTObj/OnApplyClick");
        Assert.True(Wait(() => Count("Money_Gold") == gold + 200));
        Assert.True(award.arrAward[0].GetComponent<LogonAwardUnit>().flagObj.activeSelf);
        // Once the day's flag has slid in, the next pop-up of the queue opens.
        Assert.True(Wait(() => log.ToString().Contains("-------->Open UI:UISystemNotice")));
    }

    [Fact]
    public void C11_AContestIsListedDetailedJoinedAndItsResultSubmittedFromTheDeadView()
    {
        competition_ui contests = Contests();
        competition_item_ui[] items = Rows<competition_item_ui>(contests.itemroot);
        Assert.Equal(new[] { "Distance race", "Score race" }, items.Select(i => i.activity_title.text));
        Assert.True(contests.changename.activeSelf);

        Press(At(items[0], "info_button"));
        competitiondetail_ui detail = Shown<competitiondetail_ui>();
        Assert.Equal("Run as far as you can.", detail.up_label_desc.text);
        Assert.Equal("3000" + CDataMngr.GetString("Competition_Mi"), detail.mid_label_reward_condition2.text);
        Assert.Equal(string.Format(CDataMngr.GetString("Competition_Rank"), CDataMngr.GetString("Competition_NoRank")), detail.rank_label.text);

        // The contest's level is the one loaded: the run starts at once, up to the running page.
        Press("join_button");
        Assert.True(Single<CompetitionCtrl>.main.isCompetition);
        try
        {
            Assert.True(Wait(() => null != Find<RunningView>() && GameState.Run == Game.gameState, 10));
            // 1500 m run, then a wall.
            Odometer.Reset();
            Odometer.Add(1500);
            PlayerLoop.RunFrames(1);
            HitWall();
            DeadView dead = Shown<DeadView>();
            Assert.True(Wait(() => dead.DescLabel.text == "1500 m more to reach the next contest goal."));
            NetMsg.C2GSSubmitWeekdayData sent = (NetMsg.C2GSSubmitWeekdayData)server.Received.Last(m => m.Type == 128).Message;
            Assert.Equal(("weekday01", 0, 1500), (sent.activityid, sent.acttype, sent.value));
            // The first goal reached: the server's notice pops up (after the toast of a quest the
            // run has done, when that one came first).
            MsgPop pop = Find<MsgPop>();
            Assert.True(Wait(() => pop.popObj.activeSelf && "Distance race" == pop.msgTitleLabel.text, 10));
            Assert.Equal("Goal 1: 1000", pop.msgLabel.text);
        }
        finally
        {
            Single<CompetitionCtrl>.main.End();
        }
    }

    [Fact]
    public void C11_TheRankListsEachResultOnceAndABarOpensThatPlayersInfo()
    {
        StartGame();
        Login();
        int first = User.main.DBID;
        Submit("weekday02", 2, 20000);
        StartGame();
        Login();
        Submit("weekday02", 2, 12000);
        competition_ui contests = Contests(false);
        Press(At(Rows<competition_item_ui>(contests.itemroot)[1], "range_button"));

        competition_rank_ui rank = null;
        Assert.True(Wait(() => null != (rank = Find<competition_rank_ui>()) && rank.itemroot.transform.childCount > 0));
        PlayerLoop.RunFrames(1);
        // Told once, on the list's last entry: one bar per result.
        competition_rankbar_ui[] bars = Rows<competition_rankbar_ui>(rank.itemroot);
        Assert.Equal(User.main.GetWeekdayActivityRank("weekday02").Count, bars.Length);
        Assert.Equal("Score race", rank.label_title.text);
        competition_rankbar_ui mine = bars.Single(b => b.sprite_bg.spriteName == "xuantiao674");
        Assert.Equal(string.Format(CDataMngr.GetString("Competition_Best"), 12000), mine.label_best_value.text);
        competition_rankbar_ui theirs = bars.Single(b => b.label_username.text == "Player" + first);
        Assert.True(Array.IndexOf(bars, theirs) < Array.IndexOf(bars, mine));

        // The card shows that player's role model (the scene's blank Role01).
        Press(PlayerInput.Name(theirs.transform.parent) + "/item");
        competition_info_ui info = Shown<competition_info_ui>();
        Assert.Equal(("Player" + first, "Score race", "20000"), (info.title_label.text, info.competition_name_label.text, info.competition_score_label.text));
    }

    [Fact]
    public void C8_C11_ListRepliesTellOnTheirLastEntryButMyResultsOnEach()
    {
        StartGame();
        Login();
        Submit("weekday01", 0, 100);
        Submit("weekday02", 2, 100);
        List<(int, int)> told = new List<(int, int)>();
        User.main.net.RegMessageCallback((type, args) => told.Add((type, type == 101 ? User.main.m_mailbox.GetMailCount() : User.main.GetAllWeekdayActivityData().Count)));
        User.main.LoadMail();
        User.main.LoadWeekdayActivity();
        Assert.True(Wait(() => told.Count(t => t.Item1 == 131) == 2));
        Assert.Equal(new[] { (101, 4), (127, 2), (131, 2), (131, 2) }, told.Where(t => t.Item1 == 101 || t.Item1 == 127 || t.Item1 == 131));
    }

    [Fact]
    public void C12_TheContestsNamePopUpOffersNamesFromTheListAndKeepsTheAcceptedOne()
    {
        competition_ui contests = Contests();
        Assert.True(contests.changename.activeSelf);
        Changename_UI popup = contests.changename.GetComponent<Changename_UI>();
        string[] names = File.ReadAllLines(Path.Combine(streaming, "data", "charname.txt"));
        Assert.Contains(popup.label_name.text, names);
        Press("button_change");
        Assert.Contains(popup.label_name.text, names);

        string name = popup.label_name.text;
        Press("button_OK");
        Assert.True(Wait(() => !contests.changename.activeSelf));
        Assert.Equal(name, User.main.info.CharName);
        Assert.Equal(name, contests.charname_label.text);
    }

    [Fact]
    public void C12_ANameAnotherPlayerHoldsIsRejectedAndNotKept()
    {
        string taken = "Runner " + Guid.NewGuid().ToString("N"), free = "Runner " + Guid.NewGuid().ToString("N");
        // The player types the name into the label that ChangeNameOnClick reads.
        SettingView setting = Open<SettingView>("OnEnterSetting");
        setting.charNameLabel.text = taken;
        Press("ChangeNameOnClick");
        Assert.True(Wait(() => User.main.info.CharName == taken));

        setting = Open<SettingView>("OnEnterSetting");
        Assert.Equal("无", setting.charNameLabel.text);
        int told = 0;
        User.main.net.RegMessageCallback((type, args) => told += type == 2 ? 1 : 0);
        setting.charNameLabel.text = taken;
        Press("ChangeNameOnClick");
        setting.charNameLabel.text = free;
        Press("ChangeNameOnClick");
        Assert.True(Wait(() => User.main.info.CharName == free));
        Assert.Equal(1, told);
    }

    /// <summary>
    /// A new player (the first scene started afresh and logged in, unless start is false) on the
    /// screen the home page's button opens.
    /// </summary>
    static T Open<T>(string button, bool start = true) where T : Component
    {
        if (start)
        {
            StartGame();
            Login();
        }
        Press(button);
        return Shown<T>();
    }

    /// <summary>The contest list, once its rows are in (one per activity, told on the list's last entry).</summary>
    static competition_ui Contests(bool start = true)
    {
        competition_ui contests = Open<competition_ui>("OnPVPClicked", start);
        Assert.True(Wait(() => Rows<competition_item_ui>(contests.itemroot).Length == 2));
        PlayerLoop.RunFrames(1);
        return contests;
    }

    static T[] Rows<T>(GameObject root) where T : Component
    {
        return root.GetComponentsInChildren<T>();
    }

    /// <summary>The path of a button of a list row, the row named as it shows among its copies ("mailitem_ui(Clone)[2]").</summary>
    static string At(Component row, string button)
    {
        return PlayerInput.Name(row.transform.parent) + "/item/" + button;
    }

    /// <summary>A contest result, as DeadView submits it.</summary>
    static void Submit(string activity, int type, int value)
    {
        int sent = server.Received.Count(m => m.Type == 128);
        User.main.CurWeekdayActivityID = activity;
        User.main.NotifyWeekdayCompetition(type, value);
        Assert.True(Wait(() => server.Received.Count(m => m.Type == 128) > sent));
    }
}
