using System;
using System.Reflection;
using DataSource;
using DataSource.Items;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs C1–C4: navigation and pop-ups, the shop, real money, treasures. Each starts the first
/// scene (World.StartGame) and reaches its screens by pressing the buttons of the open views.
/// </summary>
public class MenuShopTests
{
    /// <summary>
    /// The PlayerPrefs keys of the screens' LocalData: "ENUM_UI_PARAM." and the member.
    /// </summary>
    const string ShopTab = "ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT";
    const string RefreshTime = "ENUM_UI_PARAM.E_UI_TREASURE_LAST_REFRESHTIME";
    const string Offer = "ENUM_UI_PARAM.E_UI_TREASURE_ITEMID";

    [Fact]
    public void C1_PagesOpenByPathAndTheBackKeyGoesUpOrAsksToQuit()
    {
        StartGame();
        UINavigation nav = UINavigation.main;
        GuideCtrl.SetFlag(GuideID.ItemUpgrade2, true);

        Press("OnEnterSetting");
        Assert.True(Wait(() => "Setting" == nav.m_current.name));
        Shown<SettingView>();
        Press("ShareOnClick");
        Assert.True(Wait(() => "SettingShare" == nav.m_current.name));
        Assert.Equal(3, nav.depth);
        Assert.NotNull(nav.transform.Find("View Node/SettingShareInfo"));

        Back();
        Assert.True(Wait(() => "Setting" == nav.m_current.name));
        Assert.NotNull(nav.transform.Find("View Node/SettingView"));
        Assert.Null(nav.transform.Find("View Node/SettingShareInfo"));

        Home();
        Back();
        Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
        UICommonMsg msg = Shown<UICommonMsg>();
        Assert.Equal("是否退出游戏？", msg.msgLabel.text);
        Press("OnOkClick");
        Assert.True(PlayerLoop.quit);
        Assert.Equal(UIViewId.None, UIViewCtrl.topLayer.viewId);
    }

    [Fact]
    public void C1_PopUpsFollowTheirQueueAndStackAndTheMessageBoxLeadsToTheShop()
    {
        StartGame();
        Login();
        UIViewLayer top = UIViewCtrl.topLayer;
        Shown<LogonAwardView>();
        Assert.NotNull(top.transform.Find("View Node/UILogonAward"));
        // The day's award taken, its flag slides in and the queue moves on to the notices: the
        // system notice, then the notice, each read; then the queue ends.
        Press("OnApplyClick");
        Assert.True(Wait(() => UIViewId.UISystemNotice == top.viewId));
        Shown<notice_ui>();
        Press("IKnowButton");
        Press("IKnowButton");
        Assert.Equal(UIViewId.None, top.viewId);
        Assert.Contains("-------->Close UI:UISystemNotice", log.ToString());

        // No press in the menu reaches the main layer's stack (a failed run pushes the level box,
        // its close pops it): the stack's own calls.
        UIViewStack stack = UIViewCtrl.mainLayer.stack;
        stack.Push(UIViewId.UIPackage, true);
        stack.Push(UIViewId.UILevelBox, true);
        stack.Pop(true);
        Assert.Equal(UIViewId.UIPackage, UIViewCtrl.mainLayer.viewId);
        stack.Clear(true);
        Assert.Equal(UIViewId.None, UIViewCtrl.mainLayer.viewId);

        CommonMessagebox box = Find<CommonMessagebox>();
        Assert.False(box.root_pannel.activeSelf);
        User.main.MessageBox("Not enough money.", 1);
        Assert.True(box.root_pannel.activeSelf);
        Assert.True(box.nobuttonobj.activeSelf);
        Assert.Equal("Not enough money.", box.msg_label.text);
        Press("yesbuttonobj");
        Assert.False(box.root_pannel.activeSelf);
        Assert.True(Wait(() => "shop" == UINavigation.main.m_current.name));
        Assert.Equal((int)shop_ui.TabDefine.E_DIAMOND_PAGE, PlayerPrefs.GetInt(ShopTab, -1));
    }

    [Fact]
    public void C2_ShopUpgradesAnItemBuysGoldAndUnlocksThenEquipsARole()
    {
        StartGame();
        Login();
        Press("OnShopClicked");
        shop_ui shop = Shown<shop_ui>();

        // No tab saved: the item tab; the first row upgrades the magnet with gold.
        ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();
        Assert.Equal("Magnet", row.name_label.text);
        Press("items0/buy_button");
        Assert.Equal(1, User.main.itemMngr.Find("Item_Magnet").level);
        Assert.Equal(500, Count("Money_Gold"));
        Assert.Equal("Magnet    Lv.1", row.name_label.text);

        Press("buttons0");
        Assert.Equal("Bag of gold", row.name_label.text);
        Press("items0/buy_button");
        Assert.Equal(1500, Count("Money_Gold"));
        Assert.Equal(90, Count("Money_Diamond"));
        Assert.True(Sent<NetMsg.C2GSConsumeItemNotifyData>(113, m => m.pid == "Money_Diamond"));

        // The role tab: the carousel dragged one place on, the second role unlocked, then equipped.
        Press("buttons2");
        // Left and shown again before the role models are in: each shown room loads its model again.
        Press("buttons0");
        Press("buttons2");
        PlayerLoop.RunFrames(2);
        RoomController[] rooms = Array.FindAll(shop.smallroleroot.GetComponentsInChildren<RoomController>(), c => null != c.output);
        Assert.NotEmpty(rooms);
        Assert.All(rooms, c => Assert.NotNull(c.output.mainTexture));
        Assert.Equal("Sprinter", shop.rolenamelabel.text);
        NextRole(shop);
        Assert.Equal("Collector", shop.rolenamelabel.text);
        Assert.Equal("50", shop.rolemoneylable.text);
        Press("role_ui_button");
        Assert.True(User.main.GetRole("Role02").valid);
        Assert.Equal(40, Count("Money_Diamond"));
        Assert.Equal("Equip", shop.equiplabel.text);
        Assert.True(Sent<NetMsg.C2GSUnlockCharacterNotifyData>(111, m => m.roleid == "Role02"));
        Press("role_ui_button");
        Assert.Equal("Role02", User.main.currentRoleId);
        Assert.Equal("Equipped", shop.equiplabel.text);
    }

    [Fact]
    public void C3_RealMoneyShowsCannotPayAndOnlyAConfirmedChargeGrants()
    {
        StartGame();
        UINavigation nav = UINavigation.main;
        FieldInfo channel = typeof(Config).GetField("m_channelName", BindingFlags.NonPublic | BindingFlags.Instance);
        object shipped = channel.GetValue(CDataMngr.GetConfig());
        channel.SetValue(CDataMngr.GetConfig(), ChannelName.channel360);
        try
        {
            Press("OnShopClicked");
            shop_ui shop = Shown<shop_ui>();
            ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();

            // On the 360 channel a diamond purchase is reported to the SDK once it is done locally.
            Press("buttons0");
            Press("items0/buy_button");
            Assert.Equal(90, Count("Money_Diamond"));
            Assert.Contains(AndroidJavaObject.calls, c => c.Contains("DoBuy (Money_Gold,1000)"));

            // A top-up row costs real money: the message, and no diamonds.
            Press("buttons1");
            Assert.Equal("6", row.money_count.text);
            Press("items0/buy_button");
            Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
            UICommonMsg msg = Shown<UICommonMsg>();
            Assert.Equal("当前版本不能支付!", msg.msgLabel.text);
            Assert.Equal(90, Count("Money_Diamond"));
            Press("OnOkClick");
        }
        finally
        {
            channel.SetValue(CDataMngr.GetConfig(), shipped);
        }

        Home();
        Press("OnPackageClicked");
        package_ui package = Shown<package_ui>();
        Assert.False(package.test_pay_ui.activeSelf);
        Assert.Equal("Starter pack", package.Title.text);
        Assert.Equal("Price: 6 (real money)", package.realMoneyLable.text);
        Press("Button_get");
        Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
        Assert.Equal(2000, Count("Money_Gold"));
        Assert.Equal(90, Count("Money_Diamond"));

        // The scene's payment manager, called as the views call it when money is short, with the
        // test's callbacks; only a test confirms a charge.
        ChargeMngr charge = Find<ChargeMngr>();
        charge.PrepareCharge(ChargeMngr.ChargeFormat.E_SHOP_DIAMOND);
        Assert.True(Wait(() => "shop" == nav.m_current.name));
        bool paid = false;
        bool cancelled = false;
        charge.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE, () => paid = true, () => cancelled = true);
        Assert.Equal(UIViewId.UIPackage, UIViewCtrl.topLayer.viewId);
        charge.SuccessReturn("");
        Assert.False(paid);

        charge.ImmediateCharge(new ChargeItem { m_nChargeId = "ietm01", m_nChargeType = ChargeType.E_TYPE_ITEM });
        Assert.Equal(UIViewId.UIPaySms, UIViewCtrl.topLayer.viewId);
        // Nothing confirms it while the frames run; a return for another charge, or a failure,
        // grants nothing.
        PlayerLoop.RunFrames(60);
        charge.SuccessReturn("ietm02");
        charge.FailedReturn("ietm01");
        Assert.True(cancelled);
        Assert.False(paid);
        Assert.Equal(90, Count("Money_Diamond"));
        charge.SuccessReturn("ietm01");
        Assert.True(paid);
        Assert.Equal(150, Count("Money_Diamond"));
    }

    [Fact]
    public void C4_TreasureUnlocksWithChipsIsEquippedAndTheExchangeKeepsItsOffersForTheHour()
    {
        StartGame();
        Login();
        User.main.itemMngr.Add("Treasure_Chip1", 4);
        PlayerPrefs.SetString(RefreshTime, DateTime.Now.ToString());
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt(Offer + (i + 1), i + 1);
        }
        Press("OnTreasureClicked");
        treasure_ui screen = Shown<treasure_ui>();

        treasure_item_ui wings = Row(screen, 0);
        Assert.Equal("Golden Wings", wings.name_label.text);
        Assert.Equal("Chips: 4/4, ready to unlock", wings.progress_label.text);
        PressRow(screen, 0);
        Assert.Equal(0, Count("Treasure_Chip1"));
        Assert.Equal(1, Count("Treasure_Wings"));
        Assert.True(Sent<NetMsg.C2GSUnlockTreasureNotifyData>(112, m => m.pid == "Treasure_Wings"));
        wings = Row(screen, 0);
        Assert.Equal("Equip", wings.button_label.text);
        float free = User.main.snapshot.Get(EffectType.FREE_RELIVE_COUNT);
        PressRow(screen, 0);
        Assert.Equal("Treasure_Wings", User.main.currentRole.treasurePid);
        Assert.Equal(free + 1, User.main.snapshot.Get(EffectType.FREE_RELIVE_COUNT));
        wings = Row(screen, 0);
        Assert.Equal("Equipped on Sprinter", wings.progress_label.text);
        Assert.Equal("Equipped", wings.button_label.text);

        // The exchange tab shows the offers saved this hour; one exchanged is replaced by another.
        Press("buttons1");
        treasure_exchange_ui first = screen.exchange[0].GetComponent<treasure_exchange_ui>();
        Assert.Equal("1000/500", first.leftcount_label.text);
        Press("exchange0/exChangeButton");
        Assert.Equal(500, Count("Money_Gold"));
        Assert.Equal(1, Count("Treasure_Chip1"));
        Assert.True(PlayerPrefs.GetInt(Offer + 1, 0) > 3);
        Assert.NotEqual(1, first.GetID());
        PlayerLoop.RunFrames(1);
        Assert.Matches("^00:[0-5][0-9]:[0-5][0-9]$", screen.CounterLabel.text);

        // An hour later the three offers are drawn again.
        DateTime hourAgo = DateTime.Now.AddHours(-1);
        PlayerPrefs.SetString(RefreshTime, hourAgo.ToString());
        Press("buttons0");
        Press("buttons1");
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(RefreshTime)) > hourAgo.AddMinutes(30));
    }

    [Fact]
    public void NotEnoughMoney_TakesNothingAndLeadsToTheMissingMoney()
    {
        StartGame();
        User.main.itemMngr.Consume(new ItemPair("Money_Gold", 1000), new ItemPair("Money_Diamond", 95));
        CommonMessagebox box = Find<CommonMessagebox>();
        Press("OnShopClicked");
        shop_ui shop = Shown<shop_ui>();
        ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();

        // An item upgrade: the message box, with its OK button only.
        Press("items0/buy_button");
        Assert.Equal(0, User.main.itemMngr.Find("Item_Magnet").level);
        Assert.True(box.root_pannel.activeSelf);
        Assert.False(box.nobuttonobj.activeSelf);
        Assert.Equal("Not enough money.", box.msg_label.text);

        // Gold for diamonds, and a role for diamonds: the diamond tab.
        Press("buttons0");
        Press("items0/buy_button");
        Assert.Equal(0, Count("Money_Gold"));
        Assert.Equal("6", row.money_count.text);
        Press("buttons2");
        NextRole(shop);
        Press("role_ui_button");
        Assert.False(User.main.GetRole("Role02").valid);
        Assert.Equal(5, Count("Money_Diamond"));
        Assert.True(shop.item_tab.activeSelf);
        Assert.Equal((int)shop_ui.TabDefine.E_DIAMOND_PAGE, PlayerPrefs.GetInt(ShopTab, -1));

        // A treasure short of chips: the message; an exchange short of gold: nothing.
        Home();
        Press("OnTreasureClicked");
        treasure_ui screen = Shown<treasure_ui>();
        PressRow(screen, 0);
        Assert.Equal(0, Count("Treasure_Wings"));
        Assert.Equal("Not enough chips to unlock this treasure.", box.msg_label.text);
        Assert.False(User.main.DoExchange(1));
        Assert.Equal(0, Count("Treasure_Chip1"));
    }

    [Fact]
    public void RoleAlreadyOwned_IsEquippedAndNeverBoughtOrRaisedAgain()
    {
        StartGame();
        Assert.True(User.main.UnlockRole("Role02"));
        Assert.False(User.main.UnlockRole("Role02"));
        Assert.Equal(50, Count("Money_Diamond"));

        // In the shop the current role has nothing to press; another owned role is equipped free.
        Press("OnShopClicked");
        shop_ui shop = Shown<shop_ui>();
        Press("buttons2");
        Assert.False(shop.role_ui_button.GetComponent<Collider>().enabled);
        Assert.Equal("Equipped", shop.equiplabel.text);
        NextRole(shop);
        Assert.Equal("Equip", shop.equiplabel.text);
        Assert.False(shop.rolemoneylable.enabled);
        Press("role_ui_button");
        Assert.Equal("Role02", User.main.currentRoleId);
        Assert.Equal(50, Count("Money_Diamond"));

        // A confirmed package that holds the role grants the rest of it, not a second level.
        ChargeMngr charge = Find<ChargeMngr>();
        charge.ImmediateCharge(new ChargeItem { m_nChargeId = "ietm08", m_nChargeType = ChargeType.E_TYPE_PACKAGE });
        charge.SuccessReturn("ietm08");
        Assert.Equal(1, User.main.GetRole("Role02").level);
        Assert.Equal(4, Count("Treasure_Chip1"));
        Assert.Equal(1, User.main.packageBuyRecord.GetPackageBuyCount("PKG02"));
    }

    [Fact]
    public void TreasureMovedBetweenRoles_LeavesTheOtherRoleAndItsEffectsFollowIt()
    {
        StartGame();
        User user = User.main;
        user.itemMngr.Add("Treasure_Chip1", 4);
        Assert.True(user.UnlockTreasure("Treasure_Wings"));
        Assert.True(user.EquipTreasure("Role01", "Treasure_Wings"));
        Assert.False(user.EquipTreasure("Role02", "Treasure_Wings"));
        Assert.Equal("Treasure_Wings", user.GetRole("Role01").treasurePid);

        Assert.True(user.UnlockRole("Role02"));
        user.currentRoleId = "Role02";
        float revives = user.snapshot.Get(EffectType.FREE_RELIVE_COUNT);
        Press("OnTreasureClicked");
        treasure_ui screen = Shown<treasure_ui>();
        treasure_item_ui wings = Row(screen, 0);
        Assert.Equal("Equipped on Sprinter", wings.progress_label.text);
        Assert.Equal("Equip", wings.button_label.text);
        PressRow(screen, 0);
        Assert.Equal("", user.GetRole("Role01").treasurePid);
        Assert.Equal("Treasure_Wings", user.GetRole("Role02").treasurePid);
        Assert.Equal(80, user.snapshot.Get(EffectType.REVIVE_FLY_DISTANCE));
        Assert.Equal(revives, user.snapshot.Get(EffectType.FREE_RELIVE_COUNT));
        Assert.Equal("Equipped on Collector", Row(screen, 0).progress_label.text);

        user.currentRoleId = "Role01";
        Assert.Equal(0, user.snapshot.Get(EffectType.REVIVE_FLY_DISTANCE));
    }

    /// <summary>
    /// The back key, pressed for one frame.
    /// </summary>
    static void Back()
    {
        PlayerInput.Key(KeyCode.Escape);
        PlayerLoop.RunFrames(1);
    }

    /// <summary>
    /// The shop's role carousel dragged one place on. Its dragslot moves smallroleroot by the
    /// pointer through NGUI's camera, which the stand-in lacks (and the view has no slot): the root
    /// is moved as the drag would, then DropNotify is called as the slot does on release.
    /// </summary>
    static void NextRole(shop_ui shop)
    {
        shop.smallroleroot.transform.position -= new Vector3(120, 0, 0);
        shop.DropNotify(shop.smallroleroot);
    }

    /// <summary>
    /// The treasure row at index, once the rows rebuilt by the last press are in place.
    /// </summary>
    static treasure_item_ui Row(treasure_ui screen, int index)
    {
        PlayerLoop.RunFrames(1);
        return screen.itemroot.transform.GetChild(index).GetComponentInChildren<treasure_item_ui>();
    }

    /// <summary>
    /// A tap on the button of the treasure row at index ("0_prefeb_4mask(Clone)/item/unlockbutton").
    /// </summary>
    static void PressRow(treasure_ui screen, int index)
    {
        Press(Row(screen, index).transform.parent.name + "/item/unlockbutton");
    }
}
