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
}
