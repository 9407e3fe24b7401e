/*
 * Runs a three-tab panel for system notices, regular notices and mail. Awake registers RecvMsg
 * with the network layer before Start runs. Start wires the tabs, opens the notice tab and adds an
 * AutoLogin component whose result goes to LoadMail, which asks User.main to load mail. Server
 * replies come back through RecvMsg, which rebuilds the matching list from data held by User.main.
 * A rebuild destroys the old row objects, instantiates one prefab per entry under the tab's root
 * and stacks the rows 175 units apart. Claiming a mail grants its reward to the player's items,
 * roles or experience, removes it from the mailbox and redraws the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mail_ui : MonoBehaviour
{
    /// <summary>
    /// Start binds index 0 to the system notice tab, 1 to the notice tab and 2 to the mail tab, so
    /// the array needs at least three entries. ChangeButtonUI treats any button it receives as the
    /// selected one and marks every other entry as unselected.
    /// </summary>
    public GameObject[] buttons;
    public GameObject mailroot;
    public GameObject noticeroot;
    public GameObject systemnoticeroot;
    public GameObject mail_prefeb;
    public GameObject notice_prefeb;

    public UILabel USERID;
    public UILabel ERRORMSG;

    public GameObject BigNoticeRoot;

    public UISprite mail_count_bg;
    public UISprite notice_count_bg;
    public UILabel mail_count;
    public UILabel notice_count;

    public GameObject noticepannel;
    public GameObject mailpannel;
    public GameObject systemnoticepannel;

    // UI的位置根据标签而不同
    private int m_nTabType = 0;

    /// <summary>
    /// Sprite names for the mail count badge background. ChangeButtonUI picks orange while the mail
    /// tab is active and blue otherwise.
    /// </summary>
    string m_count_bg_blue = "blue";
    string m_count_bg_orange = "orange";

    /// <summary>
    /// Tab background sprites. ChangeButtonUI gives the selected name to the clicked button and the
    /// other name to the rest.
    /// </summary>
    string m_buttonbg_sel_name = "yeqianxz";
    string m_buttonbg_nosel_name = "yeqianwx";

    /// <summary>
    /// RGB components on a 0-255 scale. ChangeButtonUI divides each one by 256 to get a Color
    /// channel, so 180 becomes about 0.70.
    /// </summary>
    Vector3 m_button_nosel_color1 = new Vector3(48, 180, 255);  //3ceeff
    Vector3 m_button_nosel_color2 = new Vector3(10, 37, 69); //122c38

    Vector3 m_button_sel_color1 = new Vector3(158, 65, 2);  //b75a05
    Vector3 m_button_sel_color2 = new Vector3(88, 24, 4); //761e09

    /// <summary>
    /// Row objects currently on screen, one list per tab. The list order is the display order that
    /// ArrangeUI uses, and ClearObj destroys every entry before a rebuild.
    /// </summary>
    List<GameObject> mailObjList = new List<GameObject>();
    List<GameObject> noticeObjList = new List<GameObject>();
    List<GameObject> systemnoticeObjList = new List<GameObject>();

    /// <summary>
    /// Vertical step between rows. Row i sits at y = i * -175, so the third row (i = 2) is placed
    /// at -350.
    /// </summary>
    private float m_fdistance = -175.0f;

    //改变标签时需要恢复滚动条位置
    private void ResetScrollPosition()
    {
        // Resets all three panels whichever tab is shown. Both the transform position and the clip
        // offset go back to zero so the content and the clipping window stay aligned at the top.
        noticepannel.transform.localPosition = new Vector3(0, 0, 0);
        UIPanel noticepanner = noticepannel.GetComponent<UIPanel>();
        noticepanner.clipOffset = new Vector2(0, 0);

        mailpannel.transform.localPosition = new Vector3(0, 0, 0);
        UIPanel mailpanner = mailpannel.GetComponent<UIPanel>();
        mailpanner.clipOffset = new Vector2(0, 0);

        systemnoticepannel.transform.localPosition = new Vector3(0, 0, 0);
        UIPanel systemnoticepanner = systemnoticepannel.GetComponent<UIPanel>();
        systemnoticepanner.clipOffset = new Vector2(0, 0);
    }

    void Start()
    {
        // Placeholder text. LoadMail replaces it with the user ID only after a successful login.
        USERID.text = "未连接！！";

        // 一开始不显示
        BigNoticeRoot.SetActive(false);

        // Each tab handler receives the clicked button, and ChangeButtonUI uses it to decide which
        // tab looks selected.
        UIEventListener.Get(buttons[0]).onClick = OnSystemNoticeTab;
        UIEventListener.Get(buttons[1]).onClick = OnNoticeTab;
        UIEventListener.Get(buttons[2]).onClick = OnMailTab;

        // 模拟点击第二个标签
        OnNoticeTab(buttons[1]);

        // 开始确认登陆，然后处理请求
        AutoLogin login = gameObject.AddComponent<AutoLogin>();
        // Login reports its result through LoadMail. The mail list itself is filled later, when
        // the GS2C_LOAD_MAIL_RETURN message reaches RecvMsg.
        login.Login(LoadMail);
    }

    /// <summary>
    /// Unity runs Awake before Start, so RecvMsg is already registered when the login started in
    /// Start leads to a mail load reply.
    /// </summary>
    void Awake()
    {
        // 注册msg的回调
        User.main.net.RegMessageCallback(RecvMsg);
    }

    // destory, ui detach from root
    void OnDestroy()
    {
        Debug.Log("unreg callback destory!!");
        // Teardown can happen after User.main is gone, so the callback is only unregistered when
        // it still exists.
        if (User.main != null)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }
    }

    static int i = 0;

    #region 函数
    /// <summary>
    /// 填充系统公告标题以及内容，弹出界面
    /// </summary>
    /// <param name="strText">Text类型可以为公告正文</param>
    public void ShowNotice(string strText)
    {
        // Hands the text to the full-screen popup, which stays hidden when it lacks a
        // notice_mailui. InitNotice passes this method to each notice row as its click callback.
        notice_mailui noticemail = BigNoticeRoot.GetComponent<notice_mailui>();
        if (noticemail != null)
        {
            BigNoticeRoot.SetActive(true);
            noticemail.SetMsg((int)NoticeType.NORMAL, strText);
        }
        else
        {
            Debug.Log("not find notice_mailui");
        }
    }

    /// <summary>
    /// Same as ShowNotice, but the SYSTEM type makes notice_mailui pick its other title string.
    /// InitSystemNotice gives this method to the system notice rows.
    /// </summary>
    public void ShowSystemNotice(string strText)
    {
        notice_mailui noticemail = BigNoticeRoot.GetComponent<notice_mailui>();
        if (noticemail != null)
        {
            BigNoticeRoot.SetActive(true);
            noticemail.SetMsg((int)NoticeType.SYSTEM, strText);
        }
        else
        {
            Debug.Log("not find notice_mailui");
        }
    }

    /// <summary>
    /// A failed login leaves the placeholder user label in place and requests no mail.
    /// </summary>
    void LoadMail(bool bLogin)
    {
        if (bLogin)
        {
            Debug.Log("call load mail!");
            USERID.text = "UID=" + User.main.UserID;
            User.main.LoadMail();
        }
    }

        // call back msg
    void RecvMsg(int nMsgType, ArrayList args)
    {
        // Message types not listed here are ignored. For a claimed mail, args holds a boxed long
        // id, an int reward type and a string reward value, in that order. The casts unbox, so any
        // other boxed type throws InvalidCastException.
        switch (nMsgType)
        {
            case (int)NetMsg.MsgType.GS2C_LOAD_MAIL_RETURN:
                LoadMailReturn();
                break;
            case (int)NetMsg.MsgType.GS2C_GET_MAIL_RETURN:
                long mailid = (long)args[0];
                int rewardtype = (int)args[1];
                string rewardvalue = (string)args[2];
                GetMailReturn(mailid, rewardtype, rewardvalue); 
                // After GetMailReturn has granted the reward and removed the row, the mail is
                // deleted from the mailbox. InitMail then rebuilds the whole list from the
                // mailbox, which also lowers the count badge by one.
                User.main.m_mailbox.DeleteMail(mailid);
                InitMail();
                break;
            case (int)NetMsg.MsgType.GS2C_SENDNOTICE:
                InitNotice();
                break;
            case (int)NetMsg.MsgType.GS2C_SYSTEM_NOTICE_NOTIFY:
                Debug.Log("~~~get system notice ");
                InitSystemNotice();
                break;
        }
    }

    // 领取物品，显示到field
    void GetMailReturn(long mailid, int rewardtype, string rewardvalue)
    {
        // A negative id means the server refused the claim. Nothing is granted and the row stays
        // in place.
        if (mailid>=0)
        {
            // Unknown reward types grant nothing, but the row is still removed below.
            switch (rewardtype)
            {
                case (int)RewardType.ITEM:
                    string str = rewardvalue;
                    // Item rewards look like "(pid,count)". Brackets become commas, so "(a,5)"
                    // splits into "", "a", "5", "" and takes pid "a" and count "5". The indices
                    // rely on this shape, and int.Parse throws if the count is not a number.
                    str = str.Replace("(", ",");
                    str = str.Replace(")", ",");
                    string[] strItem = str.Split(',');
                    string pid = strItem[1];
                    string count=strItem[2];

                    DataSource.ItemData itemdata = DataSource.CDataMngr.GetItemData(pid);
                    if (itemdata != null)
                    {
                        DataSource.Items.ItemPair[] itempair = new DataSource.Items.ItemPair[1];
                        itempair[0] = new DataSource.Items.ItemPair(pid, int.Parse(count));
                        User.main.itemMngr.Add(itempair);
                    }
                    else
                    {
                        Debug.LogWarning("getmail ui : not found item !! pid = " + pid); 
                    }
                    break;
                //对于角色 还没有解锁 解锁
                case (int)RewardType.ROLE:
                    // Role reward format is "roleid" or "roleid|(pid,count)". The part after the
                    // bar is the substitute item given when the role is already unlocked.
                    string str_role = rewardvalue;
                    string[] roledata = str_role.Split('|');
                    string Roleid=roledata[0];

                    // Set when any owned role's id equals Roleid. The loop does not break, so
                    // every matching entry is processed.
                    bool b_addrole = false;
                    foreach (DataSource.Role role in User.main.roles)
                    {
                        if (role.id.CompareTo(Roleid)==0)
                        {
                            b_addrole = true;
                            // A role that is not yet valid is unlocked without cost. A role that
                            // is already valid gets the substitute item after the bar instead, if
                            // there is one.
                            if (!role.valid)
                            {
                                role.UpgradeWithoutConsume();
                            }
                            else
                            {
                                //如果有第二条信息的话，变成物品项来填充
                                if (roledata.Length > 1)
                                {
                                    string str_item = roledata[1];
                                    str_item = str_item.Replace("(", ",");
                                    str_item = str_item.Replace(")", ",");
                                    string[] strRoleItem = str_item.Split(',');
                                    string rolepid = strRoleItem[1];
                                    string rolecount = strRoleItem[2];
                                    DataSource.Items.ItemPair[] itempair = new DataSource.Items.ItemPair[1];
                                    itempair[0] = new DataSource.Items.ItemPair(rolepid, int.Parse(rolecount));
                                    User.main.itemMngr.Add(itempair);
                                    Debug.Log("mail give role,role is already valid=true ,roleid=" + Roleid + "instead give pid="+rolepid+",count="+rolecount);
                                }
                                else
                                {
                                    Debug.Log("mail give role,role is already valid=true ,roleid=" + Roleid + ",and no other reward");
                                }

                            }

                        }
                    }
                    
                    if (!b_addrole)
                    {
                        Debug.Log("mail give role,cannot find role,roleid=" + Roleid);
                    }
                    break;
                case (int)RewardType.EXP:
                        // The whole value must be an integer: "50" adds 50 experience, and any
                        // other text makes int.Parse throw.
                        int vv=int.Parse(rewardvalue);
                        User.main.info.AddExp(vv);
                    break;
                case (int)RewardType.TREASURE:
                    // Treasure format is "pid" or "pid|(pid,count)". If the treasure is already
                    // owned, only the substitute item after the bar is given.
                    string str_treasure=rewardvalue;
                    string[] treasureData = str_treasure.Split('|');
                    string treasureflowpid=treasureData[0];
                    // Already owning the treasure item means only the substitute reward applies.
                    DataSource.Items.Item itm = User.main.itemMngr.Find(treasureflowpid);
                    if (itm != null)
                    {
                        if (treasureData.Length>1)
                        {
                            string str_item = treasureData[1];
                            str_item = str_item.Replace("(", ",");
                            str_item = str_item.Replace(")", ",");
                            string[] strTreasureItem = str_item.Split(',');
                            string otherpid = strTreasureItem[1];
                            string othercount = strTreasureItem[2];
                            DataSource.Items.ItemPair[] itempair = new DataSource.Items.ItemPair[1];
                            itempair[0] = new DataSource.Items.ItemPair(otherpid, int.Parse(othercount));
                            User.main.itemMngr.Add(itempair);
                            Debug.Log("getmail of treasure:treasure pid="+ treasureflowpid+" already exists,then give other reward pid=" + otherpid + ",count=" + othercount);
                        }
                        else
                        {
                            Debug.Log("getmail of treasure:treasure pid=" + treasureflowpid + " already exists,and no other reward");
                        }

                    }
                    else
                    {
                        // When no treasure data exists for the pid, nothing is granted and nothing
                        // is logged.
                        DataSource.TreasureData td = DataSource.CDataMngr.GetTreasureData(treasureflowpid, 0);
                        if (td != null)
                        {
                            // The treasure is added with count 1, then looked up again so that
                            // Upgrade runs on the stored item.
                            User.main.itemMngr.Add(treasureflowpid, 1);
                            itm = User.main.itemMngr.Find(treasureflowpid);
                            if (null == itm)
                            {
                                Debug.LogWarning("getmail of treasure : add treasure to mngr error, pid = " + treasureflowpid);
                            }
                            else
                            {
                                itm.Upgrade();
                                Debug.LogWarning("getmail of treasure : add and upgrade treasure ok, pid = " + treasureflowpid);
                            }
                        }
                    }
                    break;
                default:
                    break;
            }

            // Removes and destroys the claimed row, then restacks the rest to close the gap. For
            // example, with three rows, removing the middle one moves the last row from -350 to
            // -175.
            GameObject mailitem = FindMailInList(mailObjList, mailid);
            mailObjList.Remove(mailitem);

            CreateUtility.Destroy(mailitem);
            ArrangeUI(mailObjList);
        }
        else
        {
            Debug.LogWarning("getmail error!!");
        }
    }

    // 加载邮箱成功
    void LoadMailReturn()
    {
        // 显示到邮件输入框
        InitMail();
    }

    /// <summary>
    /// Rebuilds the system notice rows from User.main. Unlike InitNotice, it does not call
    /// ArrangeUI and does not update a count badge. Each row keeps the position that instance gave
    /// it from its index.
    /// </summary>
    void InitSystemNotice()
    {
        ClearObj(systemnoticeObjList);

        List<NetWork.SystemNotice> noticelist = User.main.GetSystemNotice();
        for (int i = 0; i < noticelist.Count; ++i)
        {
            NetWork.SystemNotice notice = noticelist[i];
            GameObject tempNoticeObj = null;
            tempNoticeObj = instance(systemnoticeroot, notice_prefeb, i);
            tempNoticeObj.SetActive(true);
            tempNoticeObj.GetComponent<PrefabLink>().loaded = true;
            systemnoticeObjList.Add(tempNoticeObj);

            // The row prefab's first child carries noticeitem_ui. GetChild(0) throws if the prefab
            // has no child.
            GameObject obj = tempNoticeObj.transform.GetChild(0).gameObject;
            if (obj != null)
            {
                // Act type 6 is passed below for every system notice. In noticeitem_ui's table
                // that is the seventh and last icon.
                obj.GetComponent<noticeitem_ui>().SetShowNoticeCallBack(ShowSystemNotice);
                obj.GetComponent<noticeitem_ui>().NoticeIndex = i;
                // notice类型为系统
                obj.GetComponent<noticeitem_ui>().SetUI(6, notice.m_strTitle, notice.m_strNoticeText, notice.m_strSendTime);
            }
        }
    }

    // 初始化公告
    void InitNotice()
    {
        // Rebuilds the notice rows. Each row's icon comes from its notice's m_nActType, and
        // noticeitem_ui replaces out-of-range values with 0.
        ClearObj(noticeObjList);

        List<NetWork.Notice> noticelist = User.main.GetNotice();
        for (int i =0;i<noticelist.Count;++i)
        {
            NetWork.Notice notice = noticelist[i];
            GameObject tempNoticeObj = null;
            tempNoticeObj = instance(noticeroot, notice_prefeb, i);
            tempNoticeObj.SetActive(true);
            tempNoticeObj.GetComponent<PrefabLink>().loaded = true;
            noticeObjList.Add(tempNoticeObj);

            GameObject obj = tempNoticeObj.transform.GetChild(0).gameObject;
            if (obj != null)
            {
                obj.GetComponent<noticeitem_ui>().SetShowNoticeCallBack(ShowNotice);
                obj.GetComponent<noticeitem_ui>().NoticeIndex = i;
                obj.GetComponent<noticeitem_ui>().SetUI(notice.m_nActType, notice.m_strTitle, notice.m_strNoticeText, notice.m_strTime);
            }
        }

        ArrangeUI(noticeObjList);

        // 右上角显示公告个数
        int count = User.main.NoticeCount;
        // The badge uses User.main.NoticeCount rather than the number of rows built. It is hidden
        // when that value is zero.
        if (count != 0)
        {
            notice_count.enabled = true;
            notice_count.text = count.ToString();
        }
        else
        {
            notice_count.enabled= false;
        }
    }

    /// <summary>
    /// Restyles every tab button and recolours the mail badge background. Buttons without a child
    /// sprite or label just skip that part.
    /// </summary>
    void ChangeButtonUI(GameObject button)
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (buttons[i] == button)
            {
                UISprite sprites = buttons[i].GetComponentInChildren<UISprite>();
                if (sprites)
                {
                    sprites.spriteName = m_buttonbg_sel_name;
                }
                UILabel labels = buttons[i].GetComponentInChildren<UILabel>();
                if (labels)
                {
                    labels.applyGradient = true;
                    // Selected top colour: 158/256 ≈ 0.617, 65/256 ≈ 0.254, 2/256 ≈ 0.008.
                    labels.gradientTop = new Color(m_button_sel_color1.x/256.0f,m_button_sel_color1.y/256.0f,m_button_sel_color1.z/256.0f);
                    labels.gradientBottom = new Color(m_button_sel_color2.x / 256.0f, m_button_sel_color2.y / 256.0f, m_button_sel_color2.z / 256.0f);
                }
            }
            else
            {
                UISprite sprites = buttons[i].GetComponentInChildren<UISprite>();
                if (sprites)
                {
                    sprites.spriteName = m_buttonbg_nosel_name;
                }
                UILabel labels = buttons[i].GetComponentInChildren<UILabel>();
                if (labels)
                {
                    labels.applyGradient = true;
                    labels.gradientTop = new Color(m_button_nosel_color1.x / 256.0f, m_button_nosel_color1.y / 256.0f, m_button_nosel_color1.z / 256.0f);
                    labels.gradientBottom = new Color(m_button_nosel_color2.x / 256.0f, m_button_nosel_color2.y / 256.0f, m_button_nosel_color2.z / 256.0f);
                }
            }
        }

        // 右上角背景根据邮件标签颜色需要
        if (m_nTabType == 2)
        {
            // m_nTabType must already hold the new tab at this point. That is why each tab handler
            // assigns it before calling this method.
            mail_count_bg.spriteName = m_count_bg_orange;
        }
        else
        {
            mail_count_bg.spriteName = m_count_bg_blue;
        }
    }
    /// <summary>
    /// Every tab handler follows the same order: record the tab, restyle the buttons, rebuild that
    /// tab's list, show only its root, then reset the scroll positions.
    /// </summary>
    void OnSystemNoticeTab(GameObject obj)
    {
        m_nTabType = 0;
        ChangeButtonUI(obj);  // 背景图片变换
        // 显示系统消息
        InitSystemNotice();

        systemnoticeroot.SetActive(true);
        noticeroot.SetActive(false);
        mailroot.SetActive(false);
        // Runs after the roots are switched, so the newly shown panel starts at the top.
        ResetScrollPosition();
    }
    void OnNoticeTab(GameObject obj)
    {
        // 显示公告
        m_nTabType = 1;
        ChangeButtonUI(obj);  // 背景图片变换
        InitNotice();

        systemnoticeroot.SetActive(false);
        noticeroot.SetActive(true);
        mailroot.SetActive(false);
        ResetScrollPosition();
    }
    void OnMailTab(GameObject obj)
    {
        // 显示邮箱
        m_nTabType = 2;
        ChangeButtonUI(obj);  // 背景图片变换
        InitMail();

        systemnoticeroot.SetActive(false);
        noticeroot.SetActive(false);
        mailroot.SetActive(true);
        ResetScrollPosition();
    }

    /// <summary>
    /// Linear search over the rows' first child, where mailitem_ui holds the id. It returns the
    /// first match, or null when no row has that id.
    /// </summary>
    GameObject FindMailInList(List<GameObject> ls,long mailid)
    {
        int index = -1;
        for (int i =0;i <ls.Count;++i)
        {
            GameObject mailitem = ls[i].transform.GetChild(0).gameObject;
            if (mailitem.GetComponent<mailitem_ui>().MailID==mailid)
            {
                index = i;
                break;
            }
        }

        if (index != -1)
        {
            return ls[index];
        }

        return null;
    }

    /// <summary>
    /// Positions rows by their current list index and resets rotation to identity and scale to 1.
    /// Call it after removing rows so that no gaps stay.
    /// </summary>
    void ArrangeUI(List<GameObject> ls)
    {
        for (int i = 0; i < ls.Count; ++i)
        {
            ls[i].transform.localPosition = new Vector3(0, i * m_fdistance, 0);
            ls[i].transform.localRotation = new Quaternion(0, 0, 0, 1);
            ls[i].transform.localScale = new Vector3(1, 1, 1);
        }
    }

    // 初始化邮件显示
    void InitMail()
    {
        // 清除前面导入的邮件
        ClearObj(mailObjList);

        // j advances together with i, so mail i goes into slot i.
        int j = 0;
        // The same mailbox count drives both the loop and the badge text.
        int count = User.main.m_mailbox.GetMailCount();
        for (int i=0;i<count;++i)
        {
            // 遍历邮件列表
            NetWork.Mail mail = User.main.m_mailbox.GetbyIndex(i);

            GameObject tempMailObj = null;

            tempMailObj = instance(mailroot, mail_prefeb, j);
            tempMailObj.SetActive(true);
            tempMailObj.GetComponent<PrefabLink>().loaded = true;
            mailObjList.Add(tempMailObj);

            // Returns the icon path first and the display value second. Empty strings make
            // mailitem_ui leave the icon and value label unchanged.
            ArrayList reward_icon_value = ParseRewardIcon(mail.m_nRewardType,mail.m_nRewardValue);
            // 解析
            string rewardiconpath = (string)reward_icon_value[0];
            string rewardvalue = (string)reward_icon_value[1];

            GameObject obj = tempMailObj.transform.GetChild(0).gameObject;
            if (obj != null)
            {
                obj.GetComponent<mailitem_ui>().MailID=mail.m_n64MailID;
                obj.GetComponent<mailitem_ui>().SetUI(mail.m_strTitle, mail.m_strText, rewardiconpath, rewardvalue,mail.m_strTime);
            }

            j++;
        }

        ArrangeUI(mailObjList);

        // ui左上角显示邮件个数
        if (count != 0)
        {
            // When the mailbox is empty, both the badge and its background are hidden.
            mail_count_bg.enabled = true;
            mail_count.enabled = true;
            mail_count.text = count.ToString();
        }
        else
        {
            mail_count_bg.enabled = false;
            mail_count.enabled = false;
        }
    }

    /// <summary>
    /// Destroys every row and then empties the list, so the next build starts its indices at zero.
    /// </summary>
    void ClearObj(List<GameObject> ls) 
    {
        int count = ls.Count;
        for(int i=0;i<count;i++)
        {
            CreateUtility.Destroy(ls[i]);
        }
        ls.Clear();
    }

    /// <summary>
    /// Unity's parent setter keeps the world position by default. The local position, rotation and
    /// scale are therefore set explicitly after parenting, putting the row at y = nIndex * -175.
    /// </summary>
    GameObject instance(GameObject root,GameObject prefeb,int nIndex)
    {
        GameObject obj = null;

        obj = (GameObject)Instantiate(prefeb);
        if (obj != null)
        {
            obj.transform.parent = root.transform;
            obj.transform.localPosition = new Vector3(0, nIndex * m_fdistance, 0);
            obj.transform.localRotation = new Quaternion(0, 0, 0, 1);
            obj.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            Debug.Log("mail ui :ob can not initialized");
        }
        return obj;
    }


    #endregion



    //返回值个数为两个的List  第一个为path 第二个为rewardvalue 用户解析显示在UI
    ArrayList ParseRewardIcon(int nRewardType,string strRewardValue)
    {
        // Each branch appends an icon path and then a display value. InitMail reads only entries 0
        // and 1. Roles and treasures show "1" as their amount. Experience gives no icon, so
        // nothing is drawn for it. A treasure's icon is looked up through item data using the part
        // before the bar.
        ArrayList ret = new ArrayList();

        switch (nRewardType)
        {
            case(int)RewardType.ITEM:
                string str = strRewardValue;
                str = str.Replace("(", ",");
                str = str.Replace(")", ",");
                string[] strItem = str.Split(',');
                string pid = strItem[1];
                string count = strItem[2];

                DataSource.ItemData itemdata = DataSource.CDataMngr.GetItemData(pid);
                if (itemdata != null) 
                {
                    ret.Add(itemdata.iconID);
                    ret.Add(count);
                }
                else
                {
                    ret.Add(string.Empty);
                    ret.Add(string.Empty);
                    Debug.LogWarning("mail item ui : not found item !! pid = " + pid);
                }
                break;
            case (int)RewardType.ROLE:
                string str_role = strRewardValue;
                string[] roledata = str_role.Split('|');
                string Roleid = roledata[0];

                bool b = false;
                foreach (DataSource.Role role in User.main.roles)
                {
                    if (role.id.CompareTo(Roleid) == 0)
                    {
                        b = true;
                        ret.Add(role.data.m_nIconID);
                        ret.Add("1");
                    }
                }
                //如果找不到该角色
                if (!b)
                {
                    ret.Add(string.Empty);
                    ret.Add(string.Empty);
                }
                break;
            case (int)RewardType.EXP:
                ret.Add(string.Empty);
                ret.Add(string.Empty);
                break;
            case (int)RewardType.TREASURE:
                string str_treasure = strRewardValue;
                string[] treasureData = str_treasure.Split('|');
                string treasurepid = treasureData[0];
                DataSource.ItemData td = DataSource.CDataMngr.GetItemData(treasurepid);
                if (td != null)
                {
                    ret.Add(td.iconID);
                    ret.Add("1");
                }
                else
                {
                    Debug.LogWarning("mail item ui : not found treasure !! pid = " + strRewardValue); 
                    ret.Add(string.Empty);
                    ret.Add(string.Empty);
                }
                break;
            default:
                ret.Add(string.Empty);
                ret.Add(string.Empty);
                break;
        }

        return ret;
    }



}
