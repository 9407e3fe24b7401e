using System;
using System.Reflection;
using DataSource;
using DataSource.Items;
using UnityEngine;
using Xunit;
using static World;

/// <summary>
/// Jobs C1–C4: navigation and pop-ups, the shop, real money, treasures. Each starts from the first
/// scene (World.StartGame); the screens are built as their prefabs hold them and pressed.
/// </summary>
public class MenuShopTests
{
    [Fact]
    public void C1_PagesOpenByPathAndTheBackKeyGoesUpOrAsksToQuit()
    {
        World.Reset();
        UINavigation nav = Menu.Start("Setting", "Setting/SettingShare");
        new GameObject("keys").AddComponent<KeyListener>();
        GuideCtrl guide = new GameObject("guide").AddComponent<GuideCtrl>();
        guide.flags = guide.gameObject.AddComponent<GuideFlags>();
        PlayerLoop.RunFrames(1);
        GuideCtrl.SetFlag(GuideID.ItemUpgrade2, true);

        nav.Open("/Setting");
        PlayerLoop.RunFrames(1);
        nav.Open("SettingShare");
        PlayerLoop.RunFrames(1);
        Assert.Equal(3, nav.depth);
        Assert.NotNull(nav.transform.Find("View Node/SettingShareView"));

        Menu.Back();
        Assert.Equal("Setting", nav.m_current.name);
        Assert.NotNull(nav.transform.Find("View Node/SettingView"));
        Assert.Null(nav.transform.Find("View Node/SettingShareView"));

        nav.Open("/");
        PlayerLoop.RunFrames(1);
        Menu.Back();
        Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
        UICommonMsg msg = Prefab<UICommonMsg>();
        PlayerLoop.RunFrames(1);
        Assert.Equal("是否退出游戏？", msg.msgLabel.text);
        msg.OnOkClick();
        Assert.True(PlayerLoop.quit);
        Assert.Equal(UIViewId.None, UIViewCtrl.topLayer.viewId);
    }

    [Fact]
    public void C1_PopUpsFollowTheirQueueAndStackAndTheMessageBoxLeadsToTheShop()
    {
        World.Reset();
        UINavigation nav = Menu.Start("shop");
        UIViewLayer top = UIViewCtrl.topLayer;
        PopWindowMngr.main.PopupWindow(UIViewId.UILogonAward);
        PlayerLoop.RunFrames(1);
        Assert.NotNull(top.transform.Find("View Node/UILogonAward"));
        PopWindowMngr.main.Next();
        Assert.Equal(UIViewId.UISystemNotice, top.viewId);
        PopWindowMngr.main.Next();
        Assert.Equal(UIViewId.None, top.viewId);
        Assert.Contains("-------->Close UI:UISystemNotice", World.log.ToString());

        UIViewStack stack = UIViewCtrl.mainLayer.stack;
        stack.Push(UIViewId.UIPackage, true);
        stack.Push(UIViewId.UILevelBox, true);
        stack.Pop(true);
        Assert.Equal(UIViewId.UIPackage, UIViewCtrl.mainLayer.viewId);
        stack.Clear(true);
        Assert.Equal(UIViewId.None, UIViewCtrl.mainLayer.viewId);

        CommonMessagebox box = Prefab<CommonMessagebox>();
        PlayerLoop.RunFrames(1);
        Assert.False(box.root_pannel.activeSelf);
        User.main.MessageBox("Not enough money.", 1);
        Assert.True(box.root_pannel.activeSelf);
        Assert.True(box.nobuttonobj.activeSelf);
        Assert.Equal("Not enough money.", box.msg_label.text);
        Press(box.yesbuttonobj);
        PlayerLoop.RunFrames(1);
        Assert.False(box.root_pannel.activeSelf);
        Assert.Equal("shop", nav.m_current.name);
        Assert.Equal((int)shop_ui.TabDefine.E_DIAMOND_PAGE, PlayerPrefs.GetInt(Menu.ShopTab, -1));
    }

    static bool Sent(int type, Func<object, bool> match)
    {
        return PlayerLoop.RunUntil(() => World.server.Received.Exists(m => m.Type == type && match(m.Message)), 5);
    }

    [Fact]
    public void C2_ShopUpgradesAnItemBuysGoldAndUnlocksThenEquipsARole()
    {
        World.Reset();
        Menu.Start();
        ViewAsset("Role01");
        ViewAsset("Role02");
        Assert.True(Login());
        shop_ui shop = Menu.Shop();
        PlayerLoop.RunFrames(1);

        // No tab saved: the item tab; the first row upgrades the magnet with gold.
        ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();
        Assert.Equal("Magnet", row.name_label.text);
        Press(row.buy_button);
        Assert.Equal(1, User.main.itemMngr.Find("Item_Magnet").level);
        Assert.Equal(500, Count("Money_Gold"));
        Assert.Equal("Magnet    Lv.1", row.name_label.text);

        Press(shop.buttons[0]);
        Assert.Equal("Bag of gold", row.name_label.text);
        Press(row.buy_button);
        Assert.Equal(1500, Count("Money_Gold"));
        Assert.Equal(90, Count("Money_Diamond"));
        Assert.True(Sent(113, m => ((NetMsg.C2GSConsumeItemNotifyData)m).pid == "Money_Diamond"));

        // The role tab: the carousel dragged one place on, the second role unlocked, then equipped.
        Press(shop.buttons[2]);
        Assert.Equal("Sprinter", shop.rolenamelabel.text);
        shop.smallroleroot.transform.position -= new Vector3(120, 0, 0);
        shop.DropNotify(shop.smallroleroot);
        Assert.Equal("Collector", shop.rolenamelabel.text);
        Assert.Equal("50", shop.rolemoneylable.text);
        Press(shop.role_ui_button);
        Assert.True(User.main.GetRole("Role02").valid);
        Assert.Equal(40, Count("Money_Diamond"));
        Assert.Equal("Equip", shop.equiplabel.text);
        Assert.True(Sent(111, m => ((NetMsg.C2GSUnlockCharacterNotifyData)m).roleid == "Role02"));
        Press(shop.role_ui_button);
        Assert.Equal("Role02", User.main.currentRoleId);
        Assert.Equal("Equipped", shop.equiplabel.text);
    }

    [Fact]
    public void C3_RealMoneyShowsCannotPayAndOnlyAConfirmedChargeGrants()
    {
        World.Reset();
        UINavigation nav = Menu.Start("shop");
        FieldInfo channel = typeof(Config).GetField("m_channelName", BindingFlags.NonPublic | BindingFlags.Instance);
        object shipped = channel.GetValue(CDataMngr.GetConfig());
        channel.SetValue(CDataMngr.GetConfig(), ChannelName.channel360);
        try
        {
            shop_ui shop = Menu.Shop();
            PlayerLoop.RunFrames(1);
            ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();

            // On the 360 channel a diamond purchase is reported to the SDK once it is done locally.
            Press(shop.buttons[0]);
            Press(row.buy_button);
            Assert.Equal(90, Count("Money_Diamond"));
            Assert.Contains(AndroidJavaObject.calls, c => c.Contains("DoBuy (Money_Gold,1000)"));

            // A top-up row costs real money: the message, and no diamonds.
            Press(shop.buttons[1]);
            Assert.Equal("6", row.money_count.text);
            Press(row.buy_button);
            Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
            UICommonMsg msg = Prefab<UICommonMsg>();
            PlayerLoop.RunFrames(1);
            Assert.Equal("当前版本不能支付!", msg.msgLabel.text);
            Assert.Equal(90, Count("Money_Diamond"));
            msg.OnOkClick();
        }
        finally
        {
            channel.SetValue(CDataMngr.GetConfig(), shipped);
        }

        package_ui package = Menu.Package();
        PlayerLoop.RunFrames(1);
        Assert.False(package.test_pay_ui.activeSelf);
        Assert.Equal("Starter pack", package.Title.text);
        Assert.Equal("Price: 6 (real money)", package.realMoneyLable.text);
        Press(package.Button_get);
        Assert.Equal(UIViewId.UICommonMsg, UIViewCtrl.topLayer.viewId);
        Assert.Equal(2000, Count("Money_Gold"));
        Assert.Equal(90, Count("Money_Diamond"));

        ChargeMngr charge = new GameObject("charge").AddComponent<ChargeMngr>();
        charge.PrepareCharge(ChargeMngr.ChargeFormat.E_SHOP_DIAMOND);
        PlayerLoop.RunFrames(1);
        Assert.Equal("shop", nav.m_current.name);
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
        World.Reset();
        Menu.Start();
        Assert.True(Login());
        User.main.itemMngr.Add("Treasure_Chip1", 4);
        PlayerPrefs.SetString(Menu.RefreshTime, DateTime.Now.ToString());
        for (int i = 0; i < 3; i++)
        {
            PlayerPrefs.SetInt(Menu.Offer + (i + 1), i + 1);
        }
        treasure_ui screen = Menu.Treasure();
        PlayerLoop.RunFrames(1);

        treasure_item_ui wings = Menu.TreasureRow(screen, 0);
        Assert.Equal("Golden Wings", wings.name_label.text);
        Assert.Equal("Chips: 4/4, ready to unlock", wings.progress_label.text);
        Press(wings.unlockbutton);
        Assert.Equal(0, Count("Treasure_Chip1"));
        Assert.Equal(1, Count("Treasure_Wings"));
        Assert.True(Sent(112, m => ((NetMsg.C2GSUnlockTreasureNotifyData)m).pid == "Treasure_Wings"));
        wings = Menu.TreasureRow(screen, 0);
        Assert.Equal("Equip", wings.button_label.text);
        float free = User.main.snapshot.Get(EffectType.FREE_RELIVE_COUNT);
        Press(wings.unlockbutton);
        Assert.Equal("Treasure_Wings", User.main.currentRole.treasurePid);
        Assert.Equal(free + 1, User.main.snapshot.Get(EffectType.FREE_RELIVE_COUNT));
        wings = Menu.TreasureRow(screen, 0);
        Assert.Equal("Equipped on Sprinter", wings.progress_label.text);
        Assert.Equal("Equipped", wings.button_label.text);

        // The exchange tab shows the offers saved this hour; one exchanged is replaced by another.
        Press(screen.buttons[1]);
        treasure_exchange_ui first = screen.exchange[0].GetComponent<treasure_exchange_ui>();
        Assert.Equal("1000/500", first.leftcount_label.text);
        Press(first.exChangeButton);
        Assert.Equal(500, Count("Money_Gold"));
        Assert.Equal(1, Count("Treasure_Chip1"));
        Assert.True(PlayerPrefs.GetInt(Menu.Offer + 1, 0) > 3);
        Assert.NotEqual(1, first.GetID());
        PlayerLoop.RunFrames(1);
        Assert.Matches("^00:[0-5][0-9]:[0-5][0-9]$", screen.CounterLabel.text);

        // An hour later the three offers are drawn again.
        DateTime hourAgo = DateTime.Now.AddHours(-1);
        PlayerPrefs.SetString(Menu.RefreshTime, hourAgo.ToString());
        Press(screen.buttons[0]);
        Press(screen.buttons[1]);
        Assert.True(DateTime.Parse(PlayerPrefs.GetString(Menu.RefreshTime)) > hourAgo.AddMinutes(30));
    }

    [Fact]
    public void NotEnoughMoney_TakesNothingAndLeadsToTheMissingMoney()
    {
        World.Reset();
        Menu.Start();
        ViewAsset("Role01");
        ViewAsset("Role02");
        User.main.itemMngr.Consume(new ItemPair("Money_Gold", 1000), new ItemPair("Money_Diamond", 95));
        CommonMessagebox box = Prefab<CommonMessagebox>();
        shop_ui shop = Menu.Shop();
        PlayerLoop.RunFrames(1);
        ui_shopitem row = shop.items[0].GetComponent<ui_shopitem>();

        // An item upgrade: the message box, with its OK button only.
        Press(row.buy_button);
        Assert.Equal(0, User.main.itemMngr.Find("Item_Magnet").level);
        Assert.True(box.root_pannel.activeSelf);
        Assert.False(box.nobuttonobj.activeSelf);
        Assert.Equal("Not enough money.", box.msg_label.text);

        // Gold for diamonds, and a role for diamonds: the diamond tab.
        Press(shop.buttons[0]);
        Press(row.buy_button);
        Assert.Equal(0, Count("Money_Gold"));
        Assert.Equal("6", row.money_count.text);
        Press(shop.buttons[2]);
        shop.smallroleroot.transform.position -= new Vector3(120, 0, 0);
        shop.DropNotify(shop.smallroleroot);
        Press(shop.role_ui_button);
        Assert.False(User.main.GetRole("Role02").valid);
        Assert.Equal(5, Count("Money_Diamond"));
        Assert.True(shop.item_tab.activeSelf);
        Assert.Equal((int)shop_ui.TabDefine.E_DIAMOND_PAGE, PlayerPrefs.GetInt(Menu.ShopTab, -1));

        // A treasure short of chips: the message; an exchange short of gold: nothing.
        treasure_item_ui wings = Menu.TreasureRow(Menu.Treasure(), 0);
        Press(wings.unlockbutton);
        Assert.Equal(0, Count("Treasure_Wings"));
        Assert.Equal("Not enough chips to unlock this treasure.", box.msg_label.text);
        Assert.False(User.main.DoExchange(1));
        Assert.Equal(0, Count("Treasure_Chip1"));
    }

    [Fact]
    public void RoleAlreadyOwned_IsEquippedAndNeverBoughtOrRaisedAgain()
    {
        World.Reset();
        Menu.Start();
        ViewAsset("Role01");
        ViewAsset("Role02");
        Assert.True(User.main.UnlockRole("Role02"));
        Assert.False(User.main.UnlockRole("Role02"));
        Assert.Equal(50, Count("Money_Diamond"));

        // In the shop the current role has nothing to press; another owned role is equipped free.
        shop_ui shop = Menu.Shop();
        PlayerLoop.RunFrames(1);
        Press(shop.buttons[2]);
        Assert.False(shop.role_ui_button.GetComponent<Collider>().enabled);
        Assert.Equal("Equipped", shop.equiplabel.text);
        shop.smallroleroot.transform.position -= new Vector3(120, 0, 0);
        shop.DropNotify(shop.smallroleroot);
        Assert.Equal("Equip", shop.equiplabel.text);
        Assert.False(shop.rolemoneylable.enabled);
        Press(shop.role_ui_button);
        Assert.Equal("Role02", User.main.currentRoleId);
        Assert.Equal(50, Count("Money_Diamond"));

        // A confirmed package that holds the role grants the rest of it, not a second level.
        ChargeMngr charge = new GameObject("charge").AddComponent<ChargeMngr>();
        charge.ImmediateCharge(new ChargeItem { m_nChargeId = "ietm08", m_nChargeType = ChargeType.E_TYPE_PACKAGE });
        charge.SuccessReturn("ietm08");
        Assert.Equal(1, User.main.GetRole("Role02").level);
        Assert.Equal(4, Count("Treasure_Chip1"));
        Assert.Equal(1, User.main.packageBuyRecord.GetPackageBuyCount("PKG02"));
    }

    [Fact]
    public void TreasureMovedBetweenRoles_LeavesTheOtherRoleAndItsEffectsFollowIt()
    {
        World.Reset();
        Menu.Start();
        User user = User.main;
        user.itemMngr.Add("Treasure_Chip1", 4);
        Assert.True(user.UnlockTreasure("Treasure_Wings"));
        Assert.True(user.EquipTreasure("Role01", "Treasure_Wings"));
        Assert.False(user.EquipTreasure("Role02", "Treasure_Wings"));
        Assert.Equal("Treasure_Wings", user.GetRole("Role01").treasurePid);

        Assert.True(user.UnlockRole("Role02"));
        user.currentRoleId = "Role02";
        float revives = user.snapshot.Get(EffectType.FREE_RELIVE_COUNT);
        treasure_ui screen = Menu.Treasure();
        treasure_item_ui wings = Menu.TreasureRow(screen, 0);
        Assert.Equal("Equipped on Sprinter", wings.progress_label.text);
        Assert.Equal("Equip", wings.button_label.text);
        Press(wings.unlockbutton);
        Assert.Equal("", user.GetRole("Role01").treasurePid);
        Assert.Equal("Treasure_Wings", user.GetRole("Role02").treasurePid);
        Assert.Equal(80, user.snapshot.Get(EffectType.REVIVE_FLY_DISTANCE));
        Assert.Equal(revives, user.snapshot.Get(EffectType.FREE_RELIVE_COUNT));
        Assert.Equal("Equipped on Collector", Menu.TreasureRow(screen, 0).progress_label.text);

        user.currentRoleId = "Role01";
        Assert.Equal(0, user.snapshot.Get(EffectType.REVIVE_FLY_DISTANCE));
    }
}

/// <summary>
/// The first scene up to the login view, and what the menu jobs open on top of it: navigation pages
/// (scene data, not in the repository) that list one view alias each, registered as blank prefabs
/// the way FirstScene registers the views; and the screens, built as their prefabs hold them.
/// </summary>
static class Menu
{
    /// <summary>
    /// pages: paths under the root page, parents first ("Setting", "Setting/SettingShare"); page
    /// "x" lists the view "xView".
    /// </summary>
    public static UINavigation Start(params string[] pages)
    {
        World.StartGame();
        foreach (string path in pages)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            Page(path, name + "View");
            ViewAsset(name + "View");
        }
        return UINavigation.main;
    }

    /// <summary>
    /// The shop: four tabs, four rows, the role carousel and its role prefabs.
    /// </summary>
    public static shop_ui Shop()
    {
        shop_ui shop = Prefab<shop_ui>(null, 4, typeof(UIPanel), typeof(TextureLoader), typeof(BoxCollider));
        for (int i = 0; i < shop.items.Length; i++)
        {
            ui_shopitem row = Prefab<ui_shopitem>(null, 4, typeof(TextureLoader), typeof(BoxCollider));
            row.transform.parent = shop.view.transform;
            shop.items[i] = row.gameObject;
        }
        shop.char_3dView_prefeb = RolePrefab();
        shop.char_3dView_prefeb_big = RolePrefab();
        return shop;
    }

    static GameObject RolePrefab()
    {
        GameObject prefab = Linked(new GameObject("role"));
        GameObject model = new GameObject("model");
        model.transform.parent = prefab.transform;
        model.AddComponent<RoomController>();
        model.AddComponent<uiroledata>();
        return prefab;
    }

    /// <summary>
    /// A prefab: inactive until a copy is made and shown, and linked.
    /// </summary>
    static GameObject Linked(GameObject go)
    {
        go.SetActive(false);
        go.AddComponent<PrefabLink>();
        return go;
    }

    /// <summary>
    /// The package screen: one item group per size (2 to 5 items), the test-pay panel holding its
    /// buttons.
    /// </summary>
    public static package_ui Package()
    {
        package_ui package = Prefab<package_ui>(null, 5, typeof(TextureLoader));
        for (int i = 0; i < 4; i++)
        {
            package.ItemGroup[i] = Prefab<package_Item_Group>(null, i + 2, typeof(TextureLoader)).gameObject;
        }
        package.test_pay_button.transform.parent = package.test_pay_ui.transform;
        return package;
    }

    /// <summary>
    /// The PlayerPrefs keys of the screens' LocalData: "ENUM_UI_PARAM." and the member.
    /// </summary>
    public const string ShopTab = "ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT";
    public const string RefreshTime = "ENUM_UI_PARAM.E_UI_TREASURE_LAST_REFRESHTIME";
    public const string Offer = "ENUM_UI_PARAM.E_UI_TREASURE_ITEMID";

    /// <summary>
    /// The treasure screen: its row prefabs (4, 9 and 16 chips) and the three exchange offers.
    /// </summary>
    public static treasure_ui Treasure()
    {
        treasure_ui screen = Prefab<treasure_ui>(null, 4, typeof(UIPanel));
        screen.prefeb_4mask = TreasureRowPrefab(4);
        screen.prefeb_9mask = TreasureRowPrefab(9);
        screen.prefeb_16mask = TreasureRowPrefab(16);
        for (int i = 0; i < 3; i++)
        {
            screen.exchange[i] = Prefab<treasure_exchange_ui>(null, 0, typeof(TextureLoader), typeof(BoxCollider)).gameObject;
        }
        return screen;
    }

    static GameObject TreasureRowPrefab(int chips)
    {
        return Linked(Prefab<treasure_item_ui>(null, chips, typeof(UITexture), typeof(TextureLoader), typeof(BoxCollider)).gameObject);
    }

    /// <summary>
    /// The treasure row at index, once the rows rebuilt by the last press are in place.
    /// </summary>
    public static treasure_item_ui TreasureRow(treasure_ui screen, int index)
    {
        PlayerLoop.RunFrames(1);
        return screen.itemroot.transform.GetChild(index).GetComponent<treasure_item_ui>();
    }

    /// <summary>
    /// The back key, pressed for one frame.
    /// </summary>
    public static void Back()
    {
        Input.SetKey(KeyCode.Escape, true);
        PlayerLoop.RunFrames(1);
        Input.SetKey(KeyCode.Escape, false);
        PlayerLoop.RunFrames(1);
    }
}
