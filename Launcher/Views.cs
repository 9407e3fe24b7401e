using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The view prefabs the game loads by alias (a UIViewId name, or a view a navigation page lists),
/// and the UI objects of the first scene, which are not in the repository. Each view is its own
/// component with its widgets as its prefab holds them: every widget or GameObject field gets a
/// child named after the field carrying that widget (a texture with its TextureLoader), then what the
/// prefab adds: grids, panels, colliders, the tweens with their finished callbacks, the drag
/// forwarding, row and card prefabs, and a button child named after each public handler that no
/// line of the game registers itself. Art is blank; a view no job opens stays blank.
/// </summary>
public static class Views
{
    static GameObject assets;

    /// <summary>
    /// The static asset list in Resources ("StaticAssets"), with every view in it.
    /// </summary>
    public static GameObject Build()
    {
        assets = new GameObject("StaticAssets");
        Resources.Add("StaticAssets", assets);
        foreach (string name in Enum.GetNames(typeof(UIViewId)))
        {
            Child(assets, name);
        }
        BuildPopUps();
        BuildHome();
        BuildShop();
        BuildContests();
        BuildMail();
        BuildSettings();
        BuildProgress();
        BuildRun();
        assets.AddComponent<AssetStaticList>();
        return assets;
    }

    /// <summary>
    /// Puts the asset list in order once every prefab is in it.
    /// </summary>
    public static void List()
    {
        assets.GetComponent<AssetStaticList>().assets = Enumerable.Range(0, assets.transform.childCount)
            .Select(i => (UnityEngine.Object)assets.transform.GetChild(i).gameObject).ToArray();
    }

    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// A child carrying T (an icon's TextureLoader, a list's grid, a button's collider).
    /// </summary>
    static GameObject Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject go = Child(parent, name);
        go.AddComponent<T>();
        return go;
    }

    /// <summary>
    /// Each public widget or GameObject field still empty wired to a child of its own, named after
    /// the field: a widget field gets its widget (a texture with its TextureLoader), a GameObject
    /// field a child carrying parts; an array field, when arrays is above 0, that many of them.
    /// </summary>
    static T Fill<T>(T view, int arrays = 0, params Type[] parts) where T : Component
    {
        foreach (FieldInfo field in view.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            bool array = field.FieldType.IsArray;
            Type type = array ? field.FieldType.GetElementType() : field.FieldType;
            if (null != field.GetValue(view) || (array && arrays <= 0) || (type != typeof(GameObject) && !typeof(Component).IsAssignableFrom(type)) || type.IsAbstract)
            {
                continue;
            }
            Array widgets = Array.CreateInstance(type, array ? arrays : 1);
            for (int i = 0; i < widgets.Length; i++)
            {
                GameObject child = Child(view.gameObject, field.Name + (array ? i.ToString() : ""));
                foreach (Type part in type == typeof(GameObject) ? parts : new[] { type })
                {
                    child.AddComponent(part);
                }
                if (type == typeof(UITexture))
                {
                    child.AddComponent<TextureLoader>().uiTexture = child.GetComponent<UITexture>();
                }
                widgets.SetValue(type == typeof(GameObject) ? child : (object)child.GetComponent(type), i);
            }
            field.SetValue(view, array ? widgets : widgets.GetValue(0));
        }
        return view;
    }

    /// <summary>
    /// The view of that alias, carrying T, filled.
    /// </summary>
    static T View<T>(string alias, Action<T> wire = null, int arrays = 0, params Type[] parts) where T : Component
    {
        Transform asset = assets.transform.Find(alias);
        T view = (null != asset ? asset.gameObject : Child(assets, alias)).AddComponent<T>();
        wire?.Invoke(view);
        return Fill(view, arrays, parts);
    }

    /// <summary>
    /// A part of a view (a row, a cell, a card) carrying T under parent, filled.
    /// </summary>
    static T Part<T>(GameObject parent, string name, Action<T> wire = null, int arrays = 0, params Type[] parts) where T : Component
    {
        T part = Child(parent, name).AddComponent<T>();
        wire?.Invoke(part);
        return Fill(part, arrays, parts);
    }

    /// <summary>
    /// A list row's prefab, inactive until cloned: a PrefabLink with the row's component on its first
    /// child.
    /// </summary>
    static GameObject Row<T>(GameObject owner, Action<T> wire) where T : Component
    {
        GameObject row = Child(owner, typeof(T).Name);
        row.SetActive(false);
        row.AddComponent<PrefabLink>();
        Part(row, "item", wire);
        return row;
    }

    /// <summary>
    /// A button child of parent named after each handler: a tap calls it on the view.
    /// </summary>
    static void Buttons(MonoBehaviour view, params string[] handlers)
    {
        Buttons(view.gameObject, view, handlers);
    }

    static void Buttons(GameObject parent, MonoBehaviour view, params string[] handlers)
    {
        foreach (string handler in handlers)
        {
            PrefabButton button = Child(parent, handler).AddComponent<PrefabButton>();
            button.target = view;
            button.handler = handler;
        }
    }

    /// <summary>
    /// A button that runs the command on it ("Do").
    /// </summary>
    static void Command(CmdBase command)
    {
        PrefabButton button = command.gameObject.AddComponent<PrefabButton>();
        button.target = command;
        button.handler = "Do";
    }

    /// <summary>
    /// A tween on go, still until the code plays it, that calls back the receiver when it ends.
    /// </summary>
    static T Tween<T>(GameObject go, Component receiver = null, string callback = null) where T : UITweener
    {
        T tween = go.AddComponent<T>();
        tween.enabled = false;
        tween.eventReceiver = null != receiver ? receiver.gameObject : null;
        tween.callWhenFinished = callback;
        return tween;
    }

    /// <summary>
    /// A drag area under the view that passes NGUI's drag messages on to it.
    /// </summary>
    static void DragArea(Component view, string drag, string dragEnd)
    {
        UIDragMessage message = Child(view.gameObject, "DragArea").AddComponent<UIDragMessage>();
        message.target = view.gameObject;
        message.DragFunc = drag;
        message.DragEndFunc = dragEnd;
        message.gameObject.AddComponent<BoxCollider>();
    }

    /// <summary>
    /// A serialized private field, as the inspector sets it.
    /// </summary>
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    /// <summary>
    /// The views of the UI layers: login, pop-ups, messages, the level box and the package offer.
    /// </summary>
    static void BuildPopUps()
    {
        Buttons(View<UILogin>(UIViewId.UILogin.ToString()), "LoginNormal", "LoginChannel");
        Buttons(View<UICommonMsg>(UIViewId.UICommonMsg.ToString()), "OnOkClick", "OnCancelClick");
        Buttons(View<ComMoneyMessage>(UIViewId.UIComMoneyMessage.ToString()), "OkOnClick", "CancelOnClick");
        Buttons(View<NetConnectPrompt>(UIViewId.UINetConnectPrompt.ToString()), "ReconnectOnClick", "ContinueOnClick");
        View<notice_ui>(UIViewId.UISystemNotice.ToString());
        View<paysms_ui>(UIViewId.UIPaySms.ToString());

        LogonAwardView award = View<LogonAwardView>(UIViewId.UILogonAward.ToString(), view =>
        {
            view.arrAward = Enumerable.Range(1, 7).Select(day => Part<LogonAwardUnit>(view.gameObject, "Day" + day).gameObject).ToArray();
        });
        Tween<TweenRotation>(award.ArrowObj, award, "ArrowTweenFinished");
        award.ApplyBTObj.AddComponent<BoxCollider>();
        Buttons(award.ApplyBTObj, award, "OnApplyClick");

        LevelBoxView box = View<LevelBoxView>(UIViewId.UILevelBox.ToString(), null, 3, typeof(LevelBoxElement));
        foreach (GameObject element in box.arrLevelBoxObj)
        {
            Fill(element.GetComponent<LevelBoxElement>()).rewardObj.SetActive(false);
        }
        Buttons(box, "OnOpenClick", "OnClose");

        // One item group per package size (2 to 5 items); the test-pay panel holds its buttons.
        package_ui package = View<package_ui>(UIViewId.UIPackage.ToString(), view =>
        {
            view.ItemGroup = Enumerable.Range(2, 4).Select(n => Part<package_Item_Group>(view.gameObject, "ItemGroup" + n, null, n, typeof(TextureLoader)).gameObject).ToArray();
        }, 5);
        package.point_object.SetActive(false);
        foreach (GameObject button in new[] { package.test_pay_button, package.test_cancel_button, package.test_close_button })
        {
            button.transform.parent = package.test_pay_ui.transform;
        }
    }

    /// <summary>
    /// The home page: the start and menu buttons with their badges, the role carousel, money and
    /// level; and the header of the other pages with its shortcut menu.
    /// </summary>
    static void BuildHome()
    {
        MainPropertyView home = View<MainPropertyView>("MainPropertyView");
        Tween<TweenPosition>(home.newMenuObj);
        Tween<TweenPosition>(home.popMenuObj, home, "MenuTweenFinished");
        Tween<TweenPosition>(home.topObj, home, "DisappearTweenFinished").duration = 0.3f;
        Tween<TweenPosition>(home.bottomObj).duration = 0.3f;
        Buttons(home, "OnStartRun", "OnEnterQuest", "OnShopClicked", "OnPackageClicked", "OnTreasureClicked", "OnPVPClicked",
            "OnEnterSceneChange", "OnEnterSetting", "OnEnterMail", "OnLogonAward", "OnMenuClick", "OnEnterAchievement", "OnSystemnoticeClose");

        MainRoleSelectView roles = View<MainRoleSelectView>("MainRoleSelectView");
        roles.m_parentDot.AddComponent<UIGrid>();
        roles.m_dotIns.gameObject.SetActive(false);
        Tween<TweenPosition>(roles.lockRoleObj, roles, "LockTweenFinished");
        Tween<TweenPosition>(roles.unlockRoleObj, roles, "UnlockTweenFinished");
        DragArea(roles, "OnPeopleDrag", "OnPeopleDragEnd");
        Buttons(roles, "OnBuyClick", "BgOnClick", "OnRoleNameClick");

        View<MoneyView>("MoneyView");
        View<ExpView>("ExpView");

        ShortcutMenuUnit unit = Part<ShortcutMenuUnit>(assets, "ShortcutMenuUnit");
        Buttons(unit, "OnButtonClick");
        CommonBgView header = View<CommonBgView>("CommonBgView", view => view.menuPrefab = unit.gameObject);
        Tween<TweenPosition>(header.menuList, header, "MenuAniFinished");
        header.menuList.SetActive(false);
        header.mask.SetActive(false);
        header.menuParent.transform.parent = header.menuList.transform;
        Buttons(header, "OnBackClick", "OnMenuClick");
    }

    /// <summary>
    /// The shop (four tabs, four rows, the role carousel on the role tab), the treasures (their
    /// rows of 4, 9 and 16 chips and the three exchange offers).
    /// </summary>
    static void BuildShop()
    {
        shop_ui shop = View<shop_ui>("shop_ui", view =>
        {
            view.view = Child<UIPanel>(view.gameObject, "view");
            view.items = Enumerable.Range(0, 4).Select(i => Part<ui_shopitem>(view.view, "items" + i, null, 4, typeof(TextureLoader), typeof(BoxCollider)).gameObject).ToArray();
            view.char_tab = Child(view.gameObject, "char_tab");
            view.role_ui_button = Child<BoxCollider>(view.char_tab, "role_ui_button");
            view.roleunlockmoneytype = Child<TextureLoader>(view.char_tab, "roleunlockmoneytype");
            view.char_tab2 = Child(view.gameObject, "char_tab2");
            view.smallroleroot = Child(view.char_tab2, "smallroleroot");
            view.bigroleroot = Child(view.char_tab2, "bigroleroot");
            view.char_3dView_prefeb = RolePreview(view.gameObject, "char_3dView_prefeb");
            view.char_3dView_prefeb_big = RolePreview(view.gameObject, "char_3dView_prefeb_big");
        }, 4);

        treasure_ui treasure = View<treasure_ui>("treasure_ui", view =>
        {
            view.view = Child<UIPanel>(view.gameObject, "view");
            view.prefeb_4mask = TreasureRow(view.gameObject, 4);
            view.prefeb_9mask = TreasureRow(view.gameObject, 9);
            view.prefeb_16mask = TreasureRow(view.gameObject, 16);
            view.exchange = Enumerable.Range(0, 3).Select(i => Part<treasure_exchange_ui>(view.gameObject, "exchange" + i, e =>
            {
                e.exChangeButton = Child<BoxCollider>(e.gameObject, "exChangeButton");
            }, 0, typeof(TextureLoader)).gameObject).ToArray();
        }, 2);
    }

    /// <summary>
    /// A role preview prefab: the model that shows the role through its room.
    /// </summary>
    static GameObject RolePreview(GameObject owner, string name)
    {
        GameObject prefab = Child(owner, name);
        prefab.SetActive(false);
        prefab.AddComponent<PrefabLink>();
        GameObject model = Child(prefab, "model");
        model.AddComponent<RoomController>();
        model.AddComponent<uiroledata>();
        return prefab;
    }

    static GameObject TreasureRow(GameObject owner, int chips)
    {
        GameObject row = Child(owner, "prefeb_" + chips + "mask");
        row.SetActive(false);
        row.AddComponent<PrefabLink>();
        Part<treasure_item_ui>(row, "item", item =>
        {
            item.treasureicon = Child(item.gameObject, "treasureicon");
            item.treasureicon.AddComponent<TextureLoader>().uiTexture = item.treasureicon.AddComponent<UITexture>();
            item.treasurebg = Child<UITexture>(item.gameObject, "treasurebg");
            item.unlockbutton = Child<BoxCollider>(item.gameObject, "unlockbutton");
        }, chips);
        return row;
    }

    /// <summary>
    /// The weekday contests: the list, an activity's detail, the ranks with a player's card, and
    /// the name pop-up.
    /// </summary>
    static void BuildContests()
    {
        View<competition_ui>("competition_ui", view =>
        {
            view.prefeb_activity = Row<competition_item_ui>(view.gameObject, item =>
            {
                item.join_button = Labelled(item.gameObject, "join_button");
                item.activityicon = Child<TextureLoader>(item.gameObject, "activityicon");
            });
            view.changename = Part<Changename_UI>(view.gameObject, "changename").gameObject;
            view.charicon = Child<TextureLoader>(view.gameObject, "charicon");
        });
        View<competitiondetail_ui>("competitiondetail_ui", view =>
        {
            view.join_button = Labelled(view.gameObject, "join_button");
            foreach (string icon in new[] { "up_left_icon", "mid_sprite_reward1", "mid_sprite_reward2", "mid_sprite_reward3", "dwn_sprite_rank_reward1", "dwn_sprite_rank_reward2", "dwn_sprite_rank_reward3" })
            {
                view.GetType().GetField(icon).SetValue(view, Child<TextureLoader>(view.gameObject, icon));
            }
        });
        View<competition_rank_ui>("competition_rank_ui", view =>
        {
            view.prefeb_rank_obj = Row<competition_rankbar_ui>(view.gameObject, bar =>
            {
                bar.role_icon = Child<TextureLoader>(bar.gameObject, "role_icon");
            });
            view.info_ui = Row<competition_info_ui>(view.gameObject, info =>
            {
                info.role_show = Child<RoomController>(info.gameObject, "role_show");
            });
        });
    }

    /// <summary>
    /// A button with its caption.
    /// </summary>
    static GameObject Labelled(GameObject parent, string name)
    {
        GameObject button = Child(parent, name);
        Child(button, "label").AddComponent<UILabel>();
        return button;
    }

    /// <summary>
    /// The inbox: tabs for system notices, notices and mails, their rows, the big notice.
    /// </summary>
    static void BuildMail()
    {
        View<mail_ui>("mail_ui", inbox =>
        {
            inbox.buttons = new[] { Child(inbox.gameObject, "system"), Child(inbox.gameObject, "notices"), Child(inbox.gameObject, "mails") };
            inbox.mail_prefeb = Row<mailitem_ui>(inbox.gameObject, m =>
            {
                m.reward_texture = Child<TextureLoader>(m.gameObject, "reward_texture");
            });
            inbox.notice_prefeb = Row<noticeitem_ui>(inbox.gameObject, n =>
            {
                n.reward_texture = Child<TextureLoader>(n.gameObject, "reward_texture");
            });
            inbox.BigNoticeRoot = Part<notice_mailui>(inbox.gameObject, "BigNotice").gameObject;
            foreach (string panel in new[] { "noticepannel", "mailpannel", "systemnoticepannel" })
            {
                inbox.GetType().GetField(panel).SetValue(inbox, Child<UIPanel>(inbox.gameObject, panel));
            }
        });
    }

    /// <summary>
    /// The settings (switches, languages, the help tab with its rows, the name) and the share page.
    /// </summary>
    static void BuildSettings()
    {
        SettingView setting = View<SettingView>("SettingView", view =>
        {
            foreach (string language in new[] { "chineseSimpleObj", "chineseComplexObj", "englishObj", "japaneseObj", "koreanObj", "laotianObj" })
            {
                view.GetType().GetField(language).SetValue(view, Part<LanguageUnit>(view.gameObject, language).gameObject);
            }
        });
        HelpUnit help = Part<HelpUnit>(assets, "HelpUnit");
        help.gameObject.AddComponent<PrefabLink>();
        Part<SettingHelpView>(setting.helpObj, "SettingHelpView", view =>
        {
            view.gameObject.AddComponent<UITable>();
            view.unitPrefab = help.gameObject;
        });
        Buttons(setting, "SettingOnClick", "RemoveSetting", "HelpOnClick", "RemoveHelp", "AboutOnClick", "RemoveAbout",
            "AuidoEffectOnClick", "AudioMusicOnClick", "ShareOnClick", "StartMovieOnClick", "ChangeNameOnClick");

        SettingShareInfo share = View<SettingShareInfo>("SettingShareInfo", view => view.ArrAppIconSprite = AppIcons(view.gameObject));
        Buttons(share, "Close", "ShareToRenRen", "ShareToSinaWeibo", "ShareToWeiXin", "ShareToTencentWeibo", "ShareToQQZone", "ShareToYiXin");
    }

    /// <summary>
    /// The share targets' icons, one per app the SDK knows, each pressable.
    /// </summary>
    static UISprite[] AppIcons(GameObject parent)
    {
        return Share.PACKAGE_NAME.Select((app, i) =>
        {
            UISprite icon = Child(parent, "ArrAppIconSprite" + i).AddComponent<UISprite>();
            icon.gameObject.AddComponent<BoxCollider>();
            return icon;
        }).ToArray();
    }

    /// <summary>
    /// The quests (four rows) and the achievements (a row per achievement).
    /// </summary>
    static void BuildProgress()
    {
        View<QuestView>("QuestView", view => view.questItem = QuestRows(view.gameObject));

        AchievementElement element = Part<AchievementElement>(assets, "AchievementElement");
        element.gameObject.AddComponent<PrefabLink>();
        Buttons(element.GainObj, element, "GainReward");
        View<AchievementView>("AchievementView", view =>
        {
            view.elementPrefab = element.gameObject;
            view.parentObj = Child<UIGrid>(view.gameObject, "parentObj");
        });
    }

    /// <summary>
    /// Four quest rows; each slides out and back in with its tween when its quest is done.
    /// </summary>
    static GameObject[] QuestRows(GameObject parent)
    {
        return Enumerable.Range(0, 4).Select(i =>
        {
            QuestItemView row = Part<QuestItemView>(parent, "questItem" + i, r =>
            {
                r.completeBTObj = Child<UIPlaySound>(r.gameObject, "completeBTObj");
            });
            Tween<TweenPosition>(row.gameObject, row, "OnTweenFinished");
            Buttons(row.completeBTObj, row, "OnQuikComplete");
            return row.gameObject;
        }).ToArray();
    }

    /// <summary>
    /// The run's pages: the level carousel, the skills picked before the run, its start, the
    /// running view (score, swipes, buttons, pause), pause, death, the summary.
    /// </summary>
    static void BuildRun()
    {
        BuildSceneSelect();

        ItemSelectView select = View<ItemSelectView>("ItemSelectView", view =>
        {
            view.itemParent = Child<UIGrid>(view.gameObject, "itemParent");
            StartSelectItemUnit unit = Part<StartSelectItemUnit>(view.gameObject, "itemPrefab");
            unit.gameObject.AddComponent<BoxCollider>();
            unit.gameObject.SetActive(false);
            view.itemPrefab = unit.gameObject;
        });

        // The start of the run proper: the skills picked are paid and cast, and a second later
        // the running page comes up.
        GameObject begin = Child(assets, "BeginRunning");
        begin.AddComponent<EventStart>();
        begin.AddComponent<CmdSkillFlush>();
        CmdNavigationOpen running = begin.AddComponent<CmdNavigationOpen>();
        running.pageName = "/Running";
        running.delay = 1;

        RunningView view = View<RunningView>("RunningView", v =>
        {
            v.effectLink = Child(v.gameObject, "effectLink").AddComponent<PrefabLink>();
            v.effectLink.loadMode = PrefabLink.LoadMode.None;
        });
        view.scoreLabel.gameObject.AddComponent<TweenScale>().enabled = false;
        view.goldLabel.gameObject.AddComponent<TweenScale>().enabled = false;
        Command(view.pauseObj.AddComponent<CmdGamePause>());
        TestHand hand = view.dragObj.AddComponent<TestHand>();
        hand.dragTarget = view.dragObj;
        hand.passGuideMoveLeft = GuideNext(view.dragObj, GuideID.MoveLeft);
        hand.passGuideMoveRight = GuideNext(view.dragObj, GuideID.MoveRight);
        hand.passGuideMoveJump = GuideNext(view.dragObj, GuideID.MoveJump);
        hand.passGuideMoveWallow = GuideNext(view.dragObj, GuideID.MoveWallow);
        view.dragObj.AddComponent<BoxCollider>();
        RunUI buttons = Fill(view.gameObject.AddComponent<RunUI>());
        Buttons(buttons.leftButton, buttons, "OnMoveLeft");
        Buttons(buttons.rightButton, buttons, "OnMoveRight");
        Buttons(buttons.jumpButton, buttons, "OnJump");
        Buttons(buttons.retryButton, buttons, "OnRetry");

        PauseView pauseView = View<PauseView>("PauseView");
        Buttons(pauseView, "BackToGame", "Quit", "PauseBack");

        DeadView dead = View<DeadView>("DeadView");
        dead.gameObject.AddComponent<BoxCollider>();
        Buttons(dead, "OnScreenClick");

        // The summary's share button opens the score's share page beneath it.
        SummeryView summary = View<SummeryView>("SummeryView");
        Buttons(summary, "OnOKClick");
        CmdNavigationOpen share = Child(summary.gameObject, "Share").AddComponent<CmdNavigationOpen>();
        share.pageName = "SummaryShare";
        Command(share);
        ShareSummaryInfo score = View<ShareSummaryInfo>("ShareSummaryInfo", view => view.ArrAppIconSprite = AppIcons(view.gameObject), 8);
        score.gameObject.AddComponent<UIGrid>();
        Buttons(score, "Close", "ShareToRenRen", "ShareToSinaWeibo", "ShareToWeiXin", "ShareToTencentWeibo", "ShareToQQZone", "ShareToYiXin");
    }

    static CmdGuideNext GuideNext(GameObject parent, GuideID id)
    {
        CmdGuideNext next = Child(parent, "Guide" + id).AddComponent<CmdGuideNext>();
        next.limitId = id;
        return next;
    }

    /// <summary>
    /// The level carousel: a card per level (loaded into its slot), page dots, the level's award
    /// items and the quest list.
    /// </summary>
    static void BuildSceneSelect()
    {
        SceneInfo card = Part<SceneInfo>(assets, "SceneCard");
        card.gameObject.AddComponent<BoxCollider>();

        SelectScene select = View<SelectScene>("SelectScene", view =>
        {
            view.scenePrefab = Child(view.gameObject, "scenePrefab");
            view.scenePrefab.SetActive(false);
            PrefabLink link = view.scenePrefab.AddComponent<PrefabLink>();
            link.loadMode = PrefabLink.LoadMode.None;
            Set(link, "prefab", card.gameObject);
            view.arrItem = Enumerable.Range(0, 3).Select(i => Part<ItemInfo>(view.gameObject, "arrItem" + i).gameObject).ToArray();
            view.questItem = QuestRows(view.gameObject);
        });
        select.sceneParent.AddComponent<UIGrid>();
        select.dotIns.gameObject.SetActive(false);
        select.dotParent.AddComponent<UIGrid>();
        DragArea(select, "Drag", "DragEnd");
        Buttons(select, "OnStart", "OnSceneClick", "OnLeftClick", "OnRightClick");
    }

    /// <summary>
    /// The message box, found by its name.
    /// </summary>
    public static void MessageBox(GameObject go)
    {
        CommonMessagebox box = Fill(go.AddComponent<CommonMessagebox>());
        box.yesbuttonobj.transform.parent = box.buttonParent.transform;
        box.nobuttonobj.transform.parent = box.buttonParent.transform;
        box.buttonParent.transform.parent = box.root_pannel.transform;
        box.msg_label.transform.parent = box.root_pannel.transform;
    }

    /// <summary>
    /// The toasts: quests, achievements and contest goals reached.
    /// </summary>
    public static void Toast(GameObject go)
    {
        MsgPop pop = Fill(go.AddComponent<MsgPop>());
        Tween<TweenPosition>(pop.popObj, pop, "TweenFinished");
    }

    /// <summary>
    /// The receiver of the share SDK's answers, which also takes the picture shared.
    /// </summary>
    public static void ShareSdk(GameObject go)
    {
        Fill(go.AddComponent<Share>());
    }

    /// <summary>
    /// The update progress: its bar follows the download the view asks for, then it ends.
    /// </summary>
    public static void UpdateProgress(GameObject go)
    {
        Fill(go.AddComponent<UpdateAssetsView>());
    }

    /// <summary>
    /// The GM console of the debug build: the device, the user, and its buttons.
    /// </summary>
    public static void GM(GameObject go)
    {
        Buttons(Fill(go.AddComponent<ClientGM>()), "GetGold", "GetDiamond", "GetChips", "LeveUp", "ResetAchieve", "ResetShop",
            "ResetTreasure", "ResetRoles", "ResetAll", "CloseBeginerGuide");
    }
}

/// <summary>
/// A button as a view prefab wires it in NGUI: a tap on it calls the handler on its target (the
/// view's component, remapped in each copy of the prefab), through the button's UIEventListener.
/// </summary>
public class PrefabButton : MonoBehaviour
{
    public MonoBehaviour target;
    public string handler;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = go => target.SendMessage(handler);
    }
}
