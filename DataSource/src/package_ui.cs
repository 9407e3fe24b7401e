/*
 * Shows a swipeable set of purchasable packages. Start builds the list of packages still under
 * their buy limit, sorted by order, spawns one indicator dot per package, and draws the package at
 * m_nCurIndex. Each horizontal drag steps the index by one package per press. ResetUI redraws the
 * item slots, title, price, timer and remaining-count labels, and stores the drawn package in
 * m_curpack. Update keeps the countdown current from m_curpack every frame, and the buy and pay
 * handlers check the buy record against the package's limit before acting.
 */
using System.Collections.Generic;
using System;
using DataSource;
using UnityEngine;

public class package_ui : MonoBehaviour {
    public UILabel Title;
    public UISprite timelimit_title;
    public UISprite no_timelimit_title;
    public GameObject[] ItemGroup;
    public UILabel[] ItemLable;
    public UILabel realMoneyLable;
    public UILabel oldmoneyLable;
    public GameObject DragEvent;
    public GameObject Button_get;
    public GameObject Button_exit;
    public UILabel Time_Limit_Label;
    public GameObject point_root;
    public GameObject point_object;
    /// <summary>
    /// Width in local units across which the dots are spread; CreatePoint divides it by the package
    /// count plus one to get the gap between dots.
    /// </summary>
    public int point_length_range = 300;

    public UILabel Count_Limit_Label;

    /// <summary>
    /// Index into m_PackageList of the package on screen; it also picks the dot to highlight and
    /// the entry of m_arrChargeId to use.
    /// </summary>
    private int m_nCurIndex;
    private List<PackageData> m_PackageList = new List<PackageData>();
    private List<GameObject> m_PointList = new List<GameObject>();
    /// <summary>
    /// The first drag event of a press sets this, and releasing the press clears it, so one press
    /// moves at most one package; Start clears it before any input arrives.
    /// </summary>
    private bool m_isDraging = true;
    /// <summary>
    /// Sprite names for the dots: entry 0 marks the current package, entry 1 every other one.
    /// </summary>
    private string[] point_state = {
        "dian1",
        "dian2",
    };
    /// <summary>
    /// Charge ids looked up by m_nCurIndex, so the id follows the package's position in the
    /// filtered, sorted list; indexes past the last entry get no charge request.
    /// </summary>
    private string[] m_arrChargeId = new string[] {
                "ietm07",
                "ietm08",
                "ietm09",
                "ietm10",
                "ietm11",
                "ietm12",
    };

    void Start() {
        m_nCurIndex = 0;
        m_isDraging = false;
        // Order matters here: the list must exist before the dots, since one dot is made per
        // package, and the dots must exist before ResetUI colours them.
        LoadValidPackage();
        CreatePoint();
        ResetUI();

        UIEventListener.Get(Button_get).onClick = OnClickGetButton;
        UIEventListener.Get(Button_exit).onClick = OnClickExitButton;
        UIEventListener.Get(DragEvent).onDrag = OnDragIt;
        UIEventListener.Get(DragEvent).onPress = OnPress;

        //{test code
        UIEventListener.Get(test_pay_button).onClick = OnTestPay;
        UIEventListener.Get(test_cancel_button).onClick = OnTestCancel;
        UIEventListener.Get(test_close_button).onClick = OnTestClose;
        // The pay panel starts hidden.
        test_pay_ui.SetActive(false);
        //}
    }

    void CreatePoint() {
        //防御
        if (m_PackageList.Count < 1) {
            return;
        }
        m_PointList.Clear();
        // Integer division; with the default range of 300 and 4 packages the gap is 300 / 5 = 60,
        // giving dots at x = 60, 120, 180 and 240.
        int interval = point_length_range / (m_PackageList.Count + 1);

        for (int i = 0; i < m_PackageList.Count; i++) {
            GameObject clone = Instantiate(point_object) as GameObject;
            // Parent is set before localPosition so the offset is relative to point_root, and the
            // scale is set back to one after reparenting.
            clone.transform.parent = point_root.transform;
            Vector3 vec = new Vector3(interval * (i + 1), 0, 0);
            clone.transform.localPosition = vec;
            Vector3 vecScale = new Vector3(1, 1, 1);
            clone.transform.localScale = vecScale;
            m_PointList.Add(clone);
            clone.SetActive(true);
        }
    }

    /// <summary>
    /// Destroys every dot made by CreatePoint; called when the window closes.
    /// </summary>
    void ClearPoint() {
        for (int i = 0; i < m_PointList.Count; i++) {
            CreateUtility.Destroy(m_PointList[i]);
        }
        m_PointList.Clear();
    }

    /// <summary>
    /// Steps back one package; at the first package the index is clamped to 0 and nothing is
    /// redrawn.
    /// </summary>
    void ShowPrePackage() {
        m_nCurIndex--;
        if (m_nCurIndex < 0) {
            m_nCurIndex = 0;
            return;
        }
        ResetUI();
    }
    /// <summary>
    /// Steps forward one package; past the last one the index is clamped to Count - 1 and nothing
    /// is redrawn.
    /// </summary>
    void ShowNextPackage() {
        m_nCurIndex += 1;
        if (m_nCurIndex > m_PackageList.Count - 1) {
            m_nCurIndex = m_PackageList.Count - 1;
            return;
        }
        ResetUI();
    }
    /// <summary>
    /// Stops when the package's buy limit is used up. Otherwise, when the current index is covered
    /// by m_arrChargeId, it builds a package-type charge item and shows the common message window
    /// of type NO_CHARGE.
    /// </summary>
    void OnClickGetButton(GameObject ob) {
        //加入购买检测机制limit
        if (m_curpack != null) {
            int nCount = User.main.packageBuyRecord.GetPackageBuyCount(m_curpack.m_strPackageID);
            // A negative count from the buy record is treated as no purchases.
            if (nCount < 0) {
                nCount = 0;
            }

            if (m_curpack.m_nLimitType == 0
                || m_curpack.m_nLimitType == 1
                || m_curpack.m_nLimitType == 2) {
                // Remaining purchases; for example, a limit of 3 with 3 bought gives 0, so the
                // click returns here.
                int nCountLimet = m_curpack.m_nCountLimit_of_Buy - nCount;

                if (nCountLimet <= 0) {
                    Debug.Log("限次了，不能购买了");
                    return;
                }
            }

            if (m_nCurIndex >= 0 && m_nCurIndex < m_arrChargeId.Length) {
                ChargeItem m_ChargeItem = new ChargeItem();
                m_ChargeItem.m_nChargeId = m_arrChargeId[m_nCurIndex];
                m_ChargeItem.m_nChargeType = ChargeType.E_TYPE_PACKAGE;
                PopWindowMngr.main.ShowComMessage(UIViewId.UICommonMsg, UICommonMsg.UICommonMsgType.NO_CHARGE);
            }
        }
        Debug.Log("package get click");
    }
    void OnClickExitButton(GameObject ob) {
        ClearPoint();
        PopWindowMngr.main.Next();
        // When the window was opened over a failed game, the failed state's wait time is reset and
        // its clock resumed after the window is closed.
        if (Game.gameState == GameState.Failed) {
            StateGameFailed.ResetWaitTime();
            StateGameFailed.ResumeClock();
        }
    }
    
    /// <summary>
    /// Only the first drag event after a press changes the package. Dragging left, or a zero x
    /// delta, goes to the next package; dragging right goes to the previous one.
    /// </summary>
    void OnDragIt(GameObject ob, Vector2 delta) {
        if (m_isDraging == false) {
            m_isDraging = true;

            if (delta.x <= 0) {
                Debug.Log("drap left");
                ShowNextPackage();
            } else {
                Debug.Log("drap right");
                ShowPrePackage();
            }
        }
    }

    /// <summary>
    /// Releasing the press lets OnDragIt act again on the next swipe.
    /// </summary>
    void OnPress(GameObject ob1, bool isPressed) {
        if (isPressed == false) {
            m_isDraging = false;
            Debug.Log("drop");
        }
    }

    //重新布置界面中所有UI控件的内容
    void ResetUI() {
        //安全检测
        if (m_PackageList.Count - 1 < m_nCurIndex) {
            return;
        }
        PackageData m_package = m_PackageList[m_nCurIndex];
        int nCount = m_package.m_sItems.Count;
        // Packages with fewer than two items are not drawn, and the index check above returns in
        // the same way; in both cases the widgets and m_curpack keep what was shown before.
        if (nCount < 2) {
            return;
        }
        // Highlights the dot whose index equals m_nCurIndex and skips dots without a UISprite;
        // MakePixelPerfect resizes each dot to its new sprite.
        for (int i = 0; i < m_PointList.Count; i++) {
            UISprite sprite = m_PointList[i].GetComponent<UISprite>();
            if (sprite == null) {
                continue;
            }
            if (i == m_nCurIndex) {
                sprite.spriteName = point_state[0];
            } else {
                sprite.spriteName = point_state[1];
            }
            sprite.MakePixelPerfect();
        }

        //重置所有UI
        for (int i = 0; i < ItemGroup.Length; i++) {
            ItemGroup[i].SetActive(false);
        }
        for (int i = 0; i < ItemLable.Length; i++) {
            ItemLable[i].enabled = false;
        }
        package_Item_Group item_group = null;
        // The layout is chosen by item count: 2 to 5 items use ItemGroup[0] to ItemGroup[3]. Any
        // other count leaves item_group null, so the method returns with every group and label
        // hidden.
        switch (nCount) {
            case 2: {
                    ItemGroup[0].SetActive(true);
                    item_group = ItemGroup[0].GetComponent<package_Item_Group>();
                }
                break;
            case 3: {
                    ItemGroup[1].SetActive(true);
                    item_group = ItemGroup[1].GetComponent<package_Item_Group>();
                }
                break;
            case 4: {
                    ItemGroup[2].SetActive(true);
                    item_group = ItemGroup[2].GetComponent<package_Item_Group>();
                }
                break;
            case 5: {
                    ItemGroup[3].SetActive(true);
                    item_group = ItemGroup[3].GetComponent<package_Item_Group>();
                }
                break;
            default:
                break;
        }
        if (item_group == null)
            return;

        Title.text = CDataMngr.GetString(m_package.m_strPackageName);
        // Fills one slot per entry of the group's itemgroup and indexes m_sItems and ItemLable
        // with the same i, so the group must not have more slots than the package has items or
        // ItemLable has labels.
        for (int i = 0; i < item_group.itemgroup.Length; i++) {
            // Type 0 takes its icon and name from item data and shows the item's value. Type 1
            // takes them from role data (second argument 0) and always shows x1. Type 2 uses the
            // EXP_INFO constants. A missing lookup or an unknown type leaves that label hidden and
            // only logs a warning.
            int nCouldType = m_package.m_sItems[i].m_nType;
            switch (nCouldType) {
                case 0://道具
                    {
                        
                        ItemData m_itemdata = CDataMngr.GetItemData(m_package.m_sItems[i].m_strItem);
                        if (m_itemdata == null) {
                            Debug.LogWarning("PACKAGE id = " + m_package.m_strPackageID +
                                " can not find the item pid=" + m_package.m_sItems[i].m_strItem);
                        } else {
                            string spriteName = m_itemdata.bigiconID;
                            string textIndex = m_itemdata.nameIndex;
                            int nNumber = m_package.m_sItems[i].m_nValue;

                            item_group.SetUI(spriteName, i);
                            ItemLable[i].text = CDataMngr.GetString(textIndex) + " x" + nNumber;
                            ItemLable[i].enabled = true;
                        }
                    }
                    break;
                case 1://英雄
                    {
                        RoleAttrData m_roleAttr = CDataMngr.GetRoleAttrData(m_package.m_sItems[i].m_strItem, 0);
                        if (m_roleAttr == null) {
                            Debug.LogWarning("PACKAGE id = " + m_package.m_strPackageID +
                                " can not find the role id=" + m_package.m_sItems[i].m_strItem);
                        } else {
                            string spriteName = m_roleAttr.m_strBigiconID;
                            string textIndex = m_roleAttr.m_strNameIndex;
                            int nNumber = 1;

                            item_group.SetUI(spriteName, i);
                            ItemLable[i].text = CDataMngr.GetString(textIndex) + " x" + nNumber;
                            ItemLable[i].enabled = true;
                        }
                    }
                    break;
                case 2://经验值
                    {
                        string spriteName = EXP_INFO.IconPath;
                        string textIndex = EXP_INFO.TextIndex;
                        int nNumber = m_package.m_sItems[i].m_nValue;

                        item_group.SetUI(spriteName, i);
                        ItemLable[i].text = CDataMngr.GetString(textIndex) + " x" + nNumber;
                        ItemLable[i].enabled = true;
                    }
                    break;
                default:
                    Debug.LogWarning("PACKAGE id = " + m_package.m_strPackageID +
                        ",type = " + nCouldType + " not exist");
                    break;
            }
        }

        // An empty start time selects the no-time-limit title; otherwise m_endTime must hold a
        // string that DateTime.Parse accepts.
        if (m_package.m_startTime == string.Empty) {
            timelimit_title.enabled = false;
            no_timelimit_title.enabled = true;
        } else {
            timelimit_title.enabled = true;
            no_timelimit_title.enabled = false;
            //set the timer
            DateTime end = DateTime.Parse(m_package.m_endTime);
            DateTime cur = DateTime.Now;
            TimeSpan tsEnd = new TimeSpan(end.Ticks);
            TimeSpan tsCur = new TimeSpan(cur.Ticks);
            // Remaining time is the end time minus now. For example, 1 day 3 h 5 min 9 s gives the
            // day count with its suffix text, then 3:5:9. While m_curpack has an end time, Update
            // rewrites this label each frame with zero-padded fields.
            TimeSpan tsDur = tsEnd.Subtract(tsCur);
            if (tsDur.Ticks > 0) {
                //00：00：00 
                string str1 = CDataMngr.GetString("PackageUI_Text1");
                string strTemp = string.Empty;
                if (tsDur.Days > 0) {
                    int day = 0;
                    day = tsDur.Days;
                    strTemp = day.ToString() + CDataMngr.GetString("PackageUI_Text2"); ;
                }

                Time_Limit_Label.text = str1 + strTemp + tsDur.Hours.ToString() + ":" + tsDur.Minutes.ToString() + ":" + tsDur.Seconds;
            } else {
                // Once the end time has passed, the label is emptied.
                Time_Limit_Label.text = string.Empty;
            }
        }

        int nBuyCount = User.main.packageBuyRecord.GetPackageBuyCount(m_package.m_strPackageID);
        if (nBuyCount < 0) {
            nBuyCount = 0;
        }

        // Remaining count is the limit minus purchases, for example a limit of 5 with 2 bought
        // shows 3. Limit type 0 uses one caption, types 1 and 2 use another, and any other type
        // hides the label.
        int nLimitCount = m_package.m_nCountLimit_of_Buy - nBuyCount;
        if (m_package.m_nLimitType == 0) {
            Count_Limit_Label.text = CDataMngr.GetString("PackageUI_Text8") + nLimitCount.ToString();
            Count_Limit_Label.enabled = true;
        } else if (m_package.m_nLimitType == 1 || m_package.m_nLimitType == 2) {
            Count_Limit_Label.text = CDataMngr.GetString("PackageUI_Text9") + nLimitCount.ToString();
            Count_Limit_Label.enabled = true;
        } else {
            Count_Limit_Label.enabled = false;
        }

        //resetPrice
        string oldmoney = m_package.m_strTextIndex;
        // The consume count is divided by 100 and rounded to two decimals, so 650 becomes 6.5 and
        // 600 becomes 6, and the result is shown between two localized texts. The old-price label
        // shows the localized text for m_strTextIndex.
        double nMoney = m_package.m_sConsume.count;
        double priceYuan = Math.Round(nMoney / 100.0, 2);
        string money = priceYuan.ToString(); 
        realMoneyLable.text =  CDataMngr.GetString("PackageUI_Text3") + money + CDataMngr.GetString("PackageUI_Text6");
        oldmoneyLable.text = CDataMngr.GetString(oldmoney);

        // Set last, so m_curpack changes only when a redraw gets this far; Update, the get button
        // and the pay handler read it.
        m_curpack = m_package;
    }

    /// <summary>
    /// A negative buy limit means no limit, so that package is always listed; otherwise a package
    /// is listed only while its buy count is below the limit, so a limit of 1 with 1 bought is left
    /// out. This runs only from Start, so purchases made while the window is open do not remove a
    /// package.
    /// </summary>
    void LoadValidPackage() {
        //加入循环购买的处理机制limit
        m_PackageList.Clear();
        List<PackageData> packList = CDataMngr.GetAllPackage();
        int all_count = packList.Count;
        for (int i = 0; i < all_count; i++) {
            PackageData packitem = packList[i];
            if (packitem.m_nCountLimit_of_Buy < 0) {
                m_PackageList.Add(packList[i]);
            } else {
                int count = User.main.packageBuyRecord.GetPackageBuyCount(packitem.m_strPackageID);
                if (count < packitem.m_nCountLimit_of_Buy) {
                    m_PackageList.Add(packList[i]);
                }
            }
        }

        //按照大礼包的order排序
        m_PackageList.Sort(delegate(PackageData pack1, PackageData pack2) {
            return pack1.m_nOrder - pack2.m_nOrder;
        }
        );
    }

    /// <summary>
    /// Refreshes the countdown every frame for the package last drawn by ResetUI, padding hours,
    /// minutes and seconds to two digits, so 3 h 5 min 9 s shows as 03:05:09. The label is hidden
    /// when no package is drawn or its end time is empty, and it is emptied once the end time has
    /// passed.
    /// </summary>
    void Update() {
        if (m_curpack != null && m_curpack.m_endTime != string.Empty) {
            DateTime end = DateTime.Parse(m_curpack.m_endTime);
            DateTime cur = DateTime.Now;
            TimeSpan tsEnd = new TimeSpan(end.Ticks);
            TimeSpan tsCur = new TimeSpan(cur.Ticks);
            TimeSpan tsDur = tsEnd.Subtract(tsCur);
            if (tsDur.Ticks > 0) {
                //00：00：00 
                string str1 = CDataMngr.GetString("PackageUI_Text1");
                string strTemp = string.Empty;
                if (tsDur.Days > 0) {
                    int day = 0;
                    day = tsDur.Days;
                    strTemp = day.ToString() + CDataMngr.GetString("PackageUI_Text2"); ;
                }

                string hourStr = tsDur.Hours < 10 ? "0" + tsDur.Hours.ToString() : tsDur.Hours.ToString();
                string minuteStr = tsDur.Minutes < 10 ? "0" + tsDur.Minutes.ToString() : tsDur.Minutes.ToString();
                string secondStr = tsDur.Seconds < 10 ? "0" + tsDur.Seconds.ToString() : tsDur.Seconds.ToString();

                Time_Limit_Label.text = str1 + strTemp + hourStr + ":" + minuteStr.ToString() + ":" + secondStr;
            } else {
                Time_Limit_Label.text = string.Empty;
            }
            Time_Limit_Label.enabled = true;
        } else {
            Time_Limit_Label.enabled = false;
        }
    }

    //{test code
    public GameObject test_pay_ui;
    public GameObject test_pay_button;
    public GameObject test_cancel_button;
    public GameObject test_close_button;

    /// <summary>
    /// Package last drawn in full by ResetUI; null until the first full redraw.
    /// </summary>
    private PackageData m_curpack;
    /// <summary>
    /// Applies the same limit check as OnClickGetButton, then grants every item. Type 0 goes to the
    /// item manager with its value, type 1 upgrades each owned role with a matching id that is not
    /// yet valid, and type 2 adds its value as experience; other types are ignored.
    /// </summary>
    void OnTestPay(GameObject obj) {
        if (m_curpack != null) {
            //加入购买检测机制limit
            int nCount = User.main.packageBuyRecord.GetPackageBuyCount(m_curpack.m_strPackageID);
            if (nCount < 0) {
                nCount = 0;
            }

            if (m_curpack.m_nLimitType == 0
                || m_curpack.m_nLimitType == 1
                || m_curpack.m_nLimitType == 2) {
                int nCountLimet = m_curpack.m_nCountLimit_of_Buy - nCount;

                if (nCountLimet <= 0) {
                    Debug.Log("限次了，不能购买了");
                    return;
                }
            }


            for (int i = 0; i < m_curpack.m_sItems.Count; i++) {
                PackageItem item = m_curpack.m_sItems[i];
                switch (item.m_nType) {
                    case 0://道具
                        User.main.itemMngr.Add(item.m_strItem, item.m_nValue);
                        break;
                    case 1://英雄
                        foreach (Role role in User.main.roles) {
                            if (role.id == item.m_strItem && !role.valid) {
                                role.UpgradeWithoutConsume();
                            }
                        }
                        break;
                    case 2://经验值
                        User.main.info.AddExp(item.m_nValue);
                        break;
                }
            }

            //处理礼包购买限次记录
            if (m_curpack.m_nLimitType == 0
                || m_curpack.m_nLimitType == 1
                || m_curpack.m_nLimitType == 2) {
                // Only limit types 0, 1 and 2 record the purchase, so the next redraw shows one
                // fewer remaining and the check above blocks further grants once the limit is
                // reached.
                User.main.packageBuyRecord.RecordBuyPackage(m_curpack.m_strPackageID);
            }
            
            // Redraws the current package so the remaining-count label reflects the new record.
            ResetUI();
        }
        // The panel is hidden whether or not a package was current.
        test_pay_ui.SetActive(false);
    }
    void OnTestCancel(GameObject obj) {
        test_pay_ui.SetActive(false);
    }
    void OnTestClose(GameObject obj) {
        test_pay_ui.SetActive(false);
    }
    //}
}
