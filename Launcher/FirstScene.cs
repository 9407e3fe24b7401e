using System;
using UnityEngine;

/// <summary>
/// The host's part of the first scene, which is not in the repository: the GameObjects whose
/// components start the game, wired as the scene would wire them. Each boot step ends with
/// SendMessage("Do"), and the commands beside it start the next step; the last one wakes the game
/// objects, and on their first frame AssetLoadCompleted goes to the UI. The views are prefabs that are missing here, so
/// Resources gets a blank one per view; the login view carries its UILogin.
/// </summary>
public static class FirstScene
{
    public static void Build()
    {
        BuildStaticAssets();

        GameObject ui = new GameObject("UI Root");
        UIViewCtrl viewCtrl = ui.AddComponent<UIViewCtrl>();
        viewCtrl.m_mainLayer = Child(ui, "Main").AddComponent<UIViewLayer>();
        viewCtrl.m_topLayer = Child(ui, "Top").AddComponent<UIViewLayer>();
        viewCtrl.m_bottomLayer = Child(ui, "Bottom").AddComponent<UIViewLayer>();

        UIAssetLoading loading = ui.AddComponent<UIAssetLoading>();
        loading.uiroot = Child(ui, "Loading");
        loading.blackScreen = Child(loading.uiroot, "BlackScreen");
        loading.blackBgSprite = loading.blackScreen.AddComponent<UISprite>();
        loading.blackScreen.AddComponent<TweenAlpha>().enabled = false;
        loading.uiLoading = Child(loading.uiroot, "UILoading");

        ui.AddComponent<UINetMsg>();
        PopWindowMngr pop = ui.AddComponent<PopWindowMngr>();
        pop.UIViewShowQueue = new System.Collections.Generic.List<UIViewId> { UIViewId.UILogonAward, UIViewId.UISystemNotice };

        GameObject game = new GameObject("Game");
        game.SetActive(false);
        game.AddComponent<AssetBundleMngr>();
        game.AddComponent<NetWork.GSNet>();
        game.AddComponent<User>();
        GameObject states = Child(game, "StateGroup");
        foreach (string state in Enum.GetNames(typeof(GameState)))
        {
            Child(states, state).SetActive(false);
        }
        game.AddComponent<Game>().stateGroup = states.AddComponent<StateGroup>();

        // UINavigation opens "/" in its Start, so its root page comes first.
        GameObject navigation = new GameObject("Navigation");
        navigation.SetActive(false);
        Child(navigation, "Root").AddComponent<UINavigationPage>().views = new string[0];
        navigation.AddComponent<UINavigation>();
        typeof(UINavigation).GetField("root", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .SetValue(navigation.GetComponent<UINavigation>(), navigation.transform.Find("Root").GetComponent<UINavigationPage>());

        // Raised on its first frame, once the game objects have started.
        GameObject loaded = Step("Loaded", null);
        loaded.AddComponent<EventStart>();
        CmdSendMessage completed = loaded.AddComponent<CmdSendMessage>();
        completed.target = ui.name;
        completed.message = "AssetLoadCompleted";

        GameObject update = Step("AssetUpdate", null);
        update.AddComponent<AssetUpdate>();
        update.AddComponent<CmdSetActive>().target = game;
        update.AddComponent<CmdSetActive>().target = navigation;
        update.AddComponent<CmdSetActive>().target = loaded;
        GameObject config = Step("AssetConfig", update);
        config.AddComponent<AssetConfig>();
        GameObject info = Step("AssetInfoList", config);
        info.AddComponent<AssetInfoList>();
        GameObject export = Step("ExportAssets", info);
        export.AddComponent<ExportAssets>();
        export.SetActive(true);
    }

    /// <summary>
    /// The login button of the login view.
    /// </summary>
    public static bool PressLogin()
    {
        UILogin login = UnityEngine.Object.FindObjectOfType<UILogin>();
        if (null == login)
        {
            return false;
        }
        login.LoginNormal();
        return true;
    }

    static void BuildStaticAssets()
    {
        GameObject list = new GameObject("StaticAssets");
        Resources.Add("StaticAssets", list);
        string[] names = Enum.GetNames(typeof(UIViewId));
        UnityEngine.Object[] assets = new UnityEngine.Object[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            assets[i] = Child(list, names[i]);
        }
        GameObject login = (GameObject)assets[Array.IndexOf(names, UIViewId.UILogin.ToString())];
        login.AddComponent<UILogin>().channelLoginObj = Child(login, "ChannelLogin");
        login.GetComponent<UILogin>().textLoginLabel = login.AddComponent<UILabel>();
        list.AddComponent<AssetStaticList>().assets = assets;
    }

    /// <summary>
    /// A boot step: inactive until the step before it sends "Do".
    /// </summary>
    static GameObject Step(string name, GameObject next)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        if (null != next)
        {
            go.AddComponent<CmdSetActive>().target = next;
        }
        return go;
    }

    static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }
}
