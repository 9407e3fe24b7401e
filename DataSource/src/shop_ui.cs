/*
 * Drives a tabbed shop screen with four tab buttons: two purchase lists filled from shop data by
 * shop type, an upgrade list for scene items, and a row of character previews. Each tab handler
 * saves its page in a LocalData value, and Start uses that value to reopen the last page. On the
 * character page, dragging ends in DropNotify, which picks the preview nearest a marker;
 * SelectRole then slides the row, rebuilds the large preview and sets up the buy or equip button.
 * RoleButtonClick equips an owned role or tries to buy a locked one, and sends the player to a
 * currency tab when gold or diamonds are short.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DataSource;
using DataSource.Items;

public class shop_ui : MonoBehaviour
{
    /// <summary>
    /// Tab buttons in TabDefine order: gold, diamond, character, item. Start binds indices 0 to 3
    /// and uses the same index to restore a saved tab.
    /// </summary>
    public GameObject[] buttons;
    public GameObject view;
    /// <summary>
    /// Row objects shared by the gold, diamond and item tabs. Each tab fills rows in order and
    /// hides the rest.
    /// </summary>
    public GameObject[] items;
    public GameObject item_tab;
    public GameObject char_tab;
    public GameObject char_tab2;
    /// <summary>
    /// Parent of the small character previews. SelectRole moves it sideways so the chosen preview
    /// lines up with selectrolepos.
    /// </summary>
    public GameObject smallroleroot;
    /// <summary>
    /// Only the x of the first and last entries matter: together they set the band where
    /// ShowVisibleRole keeps previews visible.
    /// </summary>
    public GameObject[] roleposobj;
    public GameObject bigroleroot;
    /// <summary>
    /// The single large preview. SelectRole destroys it and creates a new one on every selection.
    /// </summary>
    GameObject curBigRole;
    public GameObject char_3dView_prefeb;
    public GameObject char_3dView_prefeb_big;
    public GameObject selectrolepos;
    public UILabel rolenamelabel;
    public UILabel roledesc;
    public GameObject roleunlockmoneytype;
    public UILabel rolemoneylable;
    public UILabel equiplabel;
    public GameObject role_ui_button;
    /// <summary>
    /// Horizontal spacing between previews, multiplied by nParam in instance.
    /// </summary>
    const float smalloffset = 120;
    const float bigoffset = 450;
    /// <summary>
    /// RGB triples on a 0 to 255 scale, divided down in ChangeButtonUI to build Color values for
    /// the label gradients.
    /// </summary>
    Vector3 m_button_nosel_color1 = new Vector3(32, 127, 211);
    Vector3 m_button_nosel_color2 = new Vector3(18, 13, 69);
    Vector3 m_button_sel_color1 = new Vector3(175, 66, 9);
    Vector3 m_button_sel_color2 = new Vector3(62, 13, 3);
    string m_buttonbg_sel_name = "yeqianxz";
    string m_buttonbg_nosel_name = "yeqianwx";
    // charge
    string[] m_arrChargeId = new string[] { "ietm01", "ietm02", "ietm03", "ietm04", "ietm05", "ietm06" };

    public GameObject Item_Can_Update_Flag;
    public GameObject Char_Can_Buy_Flag;
    public AudioClip buyrole;
    public AudioClip equiprole;

	/// <summary>
	/// Persisted tab page. Every tab handler writes it and Start reads it.
	/// </summary>
	LocalData m_TabIndex = new LocalData(ENUM_UI_PARAM.E_UI_SHOP_TAB_PAGE_INT);
    public enum TabDefine
	{
		E_GOLD_PAGE = 0,
		E_DIAMOND_PAGE,
		E_CHAR_PAGE,
		E_ITEM_PAGE,
	};

    float m_lastflashtime = 0;
    int m_nRefreshCount = 0;
    /// <summary>
    /// One preview per entry of User.main.roles, in the same order. The list position is the index
    /// that SelectRole takes.
    /// </summary>
    List<GameObject> m_realRoleList = new List<GameObject>();
    List<GameObject> m_realBigRoleList = new List<GameObject>();
    int m_playSpeed = 0;
    Vector2 clippingoffset = new Vector2();
    int m_nCurStart;
    /// <summary>
    /// Stays at -1 until the first SelectRole call.
    /// </summary>
    int m_nCurSelectRole = -1;
    /// <summary>
    /// Lays out the rows, wires the tab and role buttons, then reopens the saved tab.
    /// </summary>
    void Start()
    {
        m_nRefreshCount = 0;
        for (int i = 0; i < items.Length; ++i)
        {
            int x = 0;
            // Stacks the rows downward: row 0 at y 0, row 1 at -210, row 2 at -420.
            int y = 0 + i * -210;
            int z = 0;
            Vector3 pos = new Vector3(x, y, z);
            Vector3 proscale = new Vector3(1, 1, 1);
            items[i].transform.localPosition = pos;
            items[i].transform.localScale = proscale;
        }
        UIEventListener.Get(buttons[0]).onClick = OnGoldTab;
        UIEventListener.Get(buttons[1]).onClick = OnDiamondTab;
        UIEventListener.Get(buttons[2]).onClick = OnRoleTab;
        UIEventListener.Get(buttons[3]).onClick = OnItemTab;
        UIEventListener.Get(role_ui_button).onClick = RoleButtonClick;

		// Negative values and values above buttons.Length open the item tab. Any other value goes
		// through the switch, and a value with no matching case opens no tab.
		int iRecTab = m_TabIndex.GetInt();
		if (iRecTab > buttons.Length || iRecTab < 0)
		{
			OnItemTab(buttons[3]);
		}
		else
		{
			switch(iRecTab)
			{
			case (int)TabDefine.E_GOLD_PAGE:
				OnGoldTab(buttons[iRecTab]);
				break;
			case (int)TabDefine.E_DIAMOND_PAGE:
				OnDiamondTab(buttons[iRecTab]);
				break;
			case (int)TabDefine.E_CHAR_PAGE:
				OnRoleTab(buttons[iRecTab]);
				break;
			case (int)TabDefine.E_ITEM_PAGE:
				OnItemTab(buttons[iRecTab]);
				break;		
			}
		}
	}

    int m_nCheckInterval = 0;
    /// <summary>
    /// Moves the scroll view back to its origin and sets the panel clip offset to clippingoffset, a
    /// zero vector as initialised.
    /// </summary>
    void ResetScrollPosition()
    {
        view.transform.localPosition = new Vector3(0f, 0f, 0);
        UIPanel panel = view.GetComponent<UIPanel>();
        panel.clipOffset = clippingoffset;
    }

    void Update()
    {
        // The post-increment makes the check fire when the counter reaches 10, about once every 11
        // frames, so the item manager is not asked every frame.
        if (m_nCheckInterval++>= 10)
        {
            m_nCheckInterval = 0;
            if (User.main.GetCanUpdateItemCount() > 0)
            {
                Item_Can_Update_Flag.SetActive(true);
            }
            else
                Item_Can_Update_Flag.SetActive(false);
        }
    }

    /// <summary>
    /// Matches the tab by object reference. The clicked button gets the selected sprite and warm
    /// gradient; every other button gets the unselected sprite and cool gradient.
    /// </summary>
    void ChangeButtonUI(GameObject button)
    {
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (buttons[i] == button)
            {
                UISprite sprite = buttons[i].GetComponentInChildren<UISprite>();
                if (sprite)
                {
                    sprite.spriteName = m_buttonbg_sel_name;
                }
                UILabel label = buttons[i].GetComponentInChildren<UILabel>();
                if (label)
                {
                    label.applyGradient = true;
                    label.gradientTop = new Color(m_button_sel_color1.x / 256, m_button_sel_color1.y / 256, m_button_sel_color1.z / 256);
                    label.gradientBottom = new Color(m_button_sel_color2.x / 256, m_button_sel_color2.y / 256, m_button_sel_color2.z / 256);
                }
            }
            else
            {
                UISprite sprite = buttons[i].GetComponentInChildren<UISprite>();
                if (sprite)
                {
                    sprite.spriteName = m_buttonbg_nosel_name;
                }
                UILabel label = buttons[i].GetComponentInChildren<UILabel>();
                if (label)
                {
                    label.applyGradient = true;
                    label.gradientTop = new Color(m_button_nosel_color1.x / 256, m_button_nosel_color1.y / 256, m_button_nosel_color1.z / 256);
                    label.gradientBottom = new Color(m_button_nosel_color2.x / 256, m_button_nosel_color2.y / 256, m_button_nosel_color2.z / 256);
                }
            }
        }
    }

    /// <summary>
    /// Fetches shop entries for the given type and writes them to rows in list order. Rows past the
    /// entry count are cleared with id -1 and hidden, so a shorter list leaves no stale entries.
    /// </summary>
    void InitShopItemByShopType(int nShopType)
    {
        List<DataSource.ShopData> shopdatas = new List<DataSource.ShopData>();
        int nCount = 0;
        DataSource.CDataMngr.GetShopDataByShopType(shopdatas, nShopType);
        nCount = shopdatas.Count;
        for (int i = 0; i < items.Length; ++i)
        {
            items[i].SetActive(false);
            if (i < nCount)
            {
                items[i].SetActive(true);
                DataSource.ShopData shopdata = shopdatas[i];
                string strName = DataSource.CDataMngr.GetString(shopdata.m_strNameIndex);
                string strinfo = DataSource.CDataMngr.GetString(shopdata.m_strTextIndex);
                float moneycount = shopdata.consume.count;
                // RMB prices are divided by 100 and rounded to two decimals, so a count of 600
                // shows as 6. Other currencies show as whole numbers.
                if (shopdata.consume.pid.CompareTo("Money_RMB") == 0)
                {
                    moneycount = moneycount / 100.0f;
                    moneycount = (float)System.Math.Round(moneycount, 2);
                }
                else
                {
                    moneycount = Mathf.Round(moneycount);
                }
                ui_shopitem item = items[i].GetComponentInChildren<ui_shopitem>();
                if (item != null)
                {
                    int itembuttontype = 0;
                    // Shop type 1, the diamond tab, gets button type 2; every other shop type gets
                    // 0.
                    if (nShopType == 1)
                        itembuttontype = 2;
                    else
                        itembuttontype = 0;

                    item.SetUI(shopdata.m_strIconIndex, shopdata.consume.pid, strName, strinfo, moneycount.ToString(), 0, itembuttontype);
                    item.SetShopItemInfo(shopdata.m_nID);
                    // Only the first six rows receive a charge id, taken by row position from
                    // m_arrChargeId.
                    if (i < m_arrChargeId.Length)
					{
                        item.SetChargeId(m_arrChargeId[i]);
					}
                }
            }
            else
            {
                ui_shopitem item = items[i].GetComponentInChildren<ui_shopitem>();
                if (item != null)
                {
                    item.SetShopItemInfo(-1);
                }
				items[i].SetActive(false);
            }
        }
        ResetScrollPosition();
    }
    /// <summary>
    /// Gold tab: shows the list panel and fills it with shop type 0.
    /// </summary>
    void OnGoldTab(GameObject button)
    {
		m_TabIndex.SetInt((int)TabDefine.E_GOLD_PAGE);
        item_tab.SetActive(true);
        char_tab.SetActive(false);
        char_tab2.SetActive(false);
        ResetScrollPosition();
        ChangeButtonUI(button);
        InitShopItemByShopType(0);
    }
    /// <summary>
    /// Diamond tab: same panel as gold, filled with shop type 1.
    /// </summary>
    void OnDiamondTab(GameObject button)
    {
		m_TabIndex.SetInt((int)TabDefine.E_DIAMOND_PAGE);
        item_tab.SetActive(true);
        char_tab.SetActive(false);
        char_tab2.SetActive(false);

        ResetScrollPosition();
        ChangeButtonUI(button);
        InitShopItemByShopType(1);
    }
    /// <summary>
    /// Hides the list panel, shows both character panels and builds or refreshes the preview row.
    /// The list scroll position is not reset here.
    /// </summary>
    void OnRoleTab(GameObject button)
    {
		m_TabIndex.SetInt((int)TabDefine.E_CHAR_PAGE);
        item_tab.SetActive(false);	
        char_tab.SetActive(true);
        char_tab2.SetActive(true);
        ChangeButtonUI(button);
        InitRoleView();
    }
    /// <summary>
    /// Lists every scene item the user holds, with its level, effect text and upgrade price. Rows
    /// beyond the item count are cleared with an empty pid and hidden.
    /// </summary>
    void OnItemTab(GameObject button)
    {
		m_TabIndex.SetInt((int)TabDefine.E_ITEM_PAGE);
        item_tab.SetActive(true);
        char_tab.SetActive(false);
        char_tab2.SetActive(false);
        ResetScrollPosition();

        ChangeButtonUI(button);
        string[] itempids = DataSource.CDataMngr.GetAllSceneItemPid();
        for (int i = 0; i < items.Length;++i )
        {
            if (i < itempids.Length)
            {
                items[i].SetActive(true);
                DataSource.Items.Item item = User.main.itemMngr.Find(itempids[i]);
                if (item == null)
                {
                    Debug.LogError(itempids[i] + ",can not find the item !!");
                    // Skipping leaves this row active with whatever it showed before.
                    continue;
                }
                DataSource.Items.Item nextlevelitem = (item.canUpgrade)?item.nextLevelItem:null;
                string effectstring = string.Empty;
                // Level 7 or above is treated as maximum: the text shows only the current effect,
                // and the price below becomes -1.
                if (item.level >= 7)
                {
                    effectstring = EffectTextMaker.GetMaxEffectString(item.text, item.sceneItemData.effect.op,item.sceneItemData.effect.value);
                }
                else if(nextlevelitem != null)
                {
                    // The upgrade gain is next-level value minus current value, rounded to one
                    // decimal; for example 1.2 to 1.5 shows +0.3. An item with no next level shows
                    // a gain of 0.
                    float addvalue = nextlevelitem.sceneItemData.effect.value - item.sceneItemData.effect.value;
                    float realaddvalue = (float)System.Math.Round(addvalue, 1);
                    effectstring = EffectTextMaker.GetNotMaxEffectString(item.text, item.sceneItemData.effect.op,item.sceneItemData.effect.value, realaddvalue);
                }
                else
                {
                    effectstring = EffectTextMaker.GetNotMaxEffectString(item.text, item.sceneItemData.effect.op, item.sceneItemData.effect.value, 0);
                }


                float count = 0;
                string upgradepid = string.Empty;
                if (item.level >= 7)
                {
                    // For a maxed item, -1 is passed to SetUI as the text "-1" and the upgrade pid
                    // stays empty.
                    count = -1;
                }
                else
                {
                    count = item.sceneItemData.upgradeConsume.count;
                    if (item.sceneItemData.upgradeConsume.pid.CompareTo("Money_RMB") == 0)
                    {
                        count = count / 100.0f;
                        count = (float)System.Math.Round(count, 2);
                    }
                    else
                    {
                        count = Mathf.Round(count);
                    }
                    upgradepid = item.sceneItemData.upgradeConsume.pid;
                }
                ui_shopitem uiitem = items[i].GetComponentInChildren<ui_shopitem>();
                
                if (uiitem != null)
                {
                    // The trailing 1 is the button type for upgrade rows; the shop tabs pass 0 or
                    // 2.
                    uiitem.SetUI(item.icon, upgradepid, item.name, effectstring, count.ToString(),item.level,1);
                    uiitem.SetItemInfo(item.pid);
                }
            }
            else
            {
                ui_shopitem uiitem = items[i].GetComponentInChildren<ui_shopitem>();
                if (uiitem != null)
                {
                    uiitem.SetItemInfo(string.Empty);
                }
				items[i].SetActive(false);
            }
        }
        ResetScrollPosition();
    }
    /// <summary>
    /// Acts on the selected preview. If the role is owned, it becomes the current role. Otherwise
    /// it is bought, or the player is sent to the missing currency.
    /// </summary>
    void RoleButtonClick(GameObject ob)
    {
        Debug.Log("button 5 click");
        
        if (m_nCurSelectRole > m_realRoleList.Count)
        {
            return;
        }
        // Role data lives on the preview's first child, which CreateRole set up.
        DataSource.Role role = (m_realRoleList[m_nCurSelectRole].transform.GetChild(0)).gameObject.GetComponent<uiroledata>().role;
        
        if (role.valid)
        {
            User.main.currentRoleId = role.id;
            new UIPlaySound { audioClip = equiprole }.Play();
            User.main.RefreshNow();
        }
        else 
        {
            // A true result means the purchase went through. The shop then plays a sound and logs
            // in before notifying the server of the unlock.
            if (role.Upgrade(User.main.itemMngr))
            {
				if (CDataMngr.GetConfig().ChannelName == ChannelName.channel360)
				{
					Qihoo360SDK.buy(role.name, "buy from shop", 1, role.upgradeConsume.pid, role.upgradeConsume.count);
				}

                new UIPlaySound { audioClip = buyrole }.Play();

                // Each successful purchase adds a new AutoLogin component to this object.
                // SendUnlockNotify runs when login finishes.
                AutoLogin autoLogin = this.gameObject.AddComponent<AutoLogin>();
                autoLogin.Login(SendUnlockNotify);
            }
            else
            {
                // NotEnoughItem names the currency that fell short. Gold and diamond switch to
                // their shop tab; any other currency shows a message box instead.
                int nBuysomething = -1;
                if (User.main.itemMngr.NotEnoughItem.CompareTo("Money_Gold") == 0)
                {
                    nBuysomething = (int)TabDefine.E_GOLD_PAGE;
                    OnGoldTab(buttons[0]);
                }
                else if (User.main.itemMngr.NotEnoughItem.CompareTo("Money_Diamond") == 0)
                {
                    nBuysomething = (int)TabDefine.E_DIAMOND_PAGE;
                    OnDiamondTab(buttons[1]);
                }
                else
                {
                    nBuysomething = (int)TabDefine.E_CHAR_PAGE;
                    User.main.MessageBox(DataSource.CDataMngr.GetString("Shop_Clew04"),nBuysomething);
                }
            }
        }
        // Selecting the same role again refreshes the name, price and button state after the
        // purchase or equip.
        SelectRole(m_nCurSelectRole);
    }

    /// <summary>
    /// Login callback. It reads the selection at callback time, so it notifies the role selected
    /// when login completes.
    /// </summary>
    void SendUnlockNotify(bool bLogined)
    {
        if (bLogined)
        {
            DataSource.Role role = (m_realRoleList[m_nCurSelectRole].transform.GetChild(0)).gameObject.GetComponent<uiroledata>().role; ;
            if (role != null)
            {
                User.main.UnlockCharacterNotify(role.id);
            }
            else
            {
                Debug.Log("currole invalid,send unlocktrolenotify error");
            }
        }
        else
        {
            Debug.Log("cannot connect server,send unlocktrolenotify error");
        }
    }

    /// <summary>
    /// Builds the previews only when the small root has no children. Later calls just find the
    /// index of the current role. Either way, the current role is selected, or index 0 if none
    /// matches.
    /// </summary>
    void InitRoleView()
    {
        int nSelect = 0;
        DataSource.Role role;
        if (smallroleroot.transform.childCount == 0)
        {
            m_realRoleList.Clear();
            int i = 0;
            foreach (DataSource.Role ro in User.main.roles)
            {
                // nParam and nIndex are both i, so preview i sits at local x 120 times i and
                // reports index i to DropNotify.
                GameObject gameob = CreateRole(smallroleroot, ro, i, i, false);
                m_realRoleList.Add(gameob);
                if (User.main.currentRoleId.CompareTo(ro.id) == 0)
                {
                    Debug.Log("select role = " + i.ToString());
                    role = ro;
                    nSelect = i;
                }
                i++;
            }
            // Turning each root off and on again fires OnDisable and OnEnable on it and its new
            // children after the previews are added.
            smallroleroot.SetActive(false);
            smallroleroot.SetActive(true);
            bigroleroot.SetActive(false);
            bigroleroot.SetActive(true);
        }
        else
        {
            for (int i = 0; i < m_realRoleList.Count; ++i )
            {
                GameObject root = (m_realRoleList[i].transform.GetChild(0)).gameObject;
                DataSource.Role ro = root.GetComponent<uiroledata>().role;
                if (User.main.currentRoleId.CompareTo(ro.id) == 0)
                {
                    role = ro;
                    nSelect = i;
                }
            }
        }

        SelectRole(nSelect);
    }

    /// <summary>
    /// Renders the large preview at 512 and each small preview at 256 if its world x lies within
    /// the roleposobj band widened by 10 on each side. Previews outside the band are hidden. Sound
    /// is switched off on every preview this method touches.
    /// </summary>
    void ShowVisibleRole()
    {
        if (curBigRole != null)
        {
            curBigRole.transform.GetChild(0).gameObject.GetComponent<RoomController>().ShowRole(RenderTextureSize.Tex512);
            curBigRole.transform.GetChild(0).gameObject.GetComponent<RoomController>().enableSound = false;
        }
        float maxValue = 0f, minValue = 0f;
        maxValue = roleposobj[roleposobj.Length - 1].transform.position.x;
        minValue = roleposobj[0].transform.position.x;
        for (int i = 0; i < m_realRoleList.Count; ++i)
        {
            GameObject gameob = m_realRoleList[i].transform.GetChild(0).gameObject;
            float realValue = m_realRoleList[i].transform.position.x;

            if (realValue > maxValue + 10 || realValue < minValue - 10)
            {
                gameob.GetComponent<RoomController>().HideRole();
            }
            else
            {
                gameob.GetComponent<RoomController>().ShowRole(RenderTextureSize.Tex256);
            }
            gameob.GetComponent<RoomController>().enableSound = false;
        }
    }
    /// <summary>
    /// Slides the row so the chosen preview sits at selectrolepos. For example, with the marker at
    /// x 0 and the preview at x 240, the root moves by -240. It then rebuilds the large preview and
    /// the description, price and button state.
    /// </summary>
    void SelectRole(int nIndex)
    {
        if (nIndex > m_realRoleList.Count)
        {
            Debug.LogWarning("shop ui : SelectRole invalid role index");
            return;
        }
        m_nCurSelectRole = nIndex;
        Vector3 v1 = smallroleroot.transform.position;
        Vector3 v2 = m_realRoleList[nIndex].transform.position;
        float realOffset = selectrolepos.transform.position.x - v2.x;
        v1.x += realOffset;
        smallroleroot.transform.position = v1;

        GameObject gameob = (m_realRoleList[nIndex].transform.GetChild(0)).gameObject;
        DataSource.Role roleda = gameob.GetComponent<uiroledata>().role;
        rolenamelabel.text = roleda.name;
        if (curBigRole != null)
        {
            CreateUtility.Destroy(curBigRole);
        }
        // The large preview is always created at local x 0 under bigroleroot.
        curBigRole = CreateRole(bigroleroot, roleda, 0, 0, true);
        curBigRole.transform.GetChild(0).gameObject.GetComponent<RoomController>().enableSound = true;
        Debug.Log("shop_ui:" + roleda.name + "enablesound = true");
        if (roleda.data != null)
        {
            roledesc.text = roleda.text;
            // When the role data has effects, the plain text is replaced by text built from the
            // first effect.
            if (roleda.data.effect.Count != 0)
            {
                roledesc.text = EffectTextMaker.GetNoLevelupEffectString(roleda.text, roleda.data.effect[0].op, roleda.data.effect[0].value);
            }
        }
        ShowVisibleRole();
        // Three button states. For the equipped role, the button is disabled and shows an equipped
        // label. For an owned but unequipped role, the button is enabled with an equip label. For
        // a locked role, the button shows the price and currency icon.
        if (roleda.valid)
        {
            if (User.main.currentRoleId.CompareTo(roleda.id) == 0)
            {
                role_ui_button.GetComponent<Collider>().enabled = false;
                equiplabel.enabled = true;
                rolemoneylable.enabled = false;
                roleunlockmoneytype.SetActive(false);
                equiplabel.text = DataSource.CDataMngr.GetString("Treasure_Button2");
            }
            else
            {
                role_ui_button.GetComponent<Collider>().enabled = true;
                equiplabel.enabled = true;
                rolemoneylable.enabled = false;
                roleunlockmoneytype.SetActive(false);
                equiplabel.text = DataSource.CDataMngr.GetString("Treasure_Button1");
            }
        }
        else
        {
            role_ui_button.GetComponent<Collider>().enabled = true;
            string pid = roleda.upgradeConsume.pid;
            int count = roleda.upgradeConsume.count;
            DataSource.ItemData itemdata = DataSource.CDataMngr.GetItemData(pid);
            // When the currency item is unknown, only a warning is logged, and the labels keep
            // their previous visibility.
            if (itemdata == null)
            {
                Debug.LogWarning("shop ui:role consume not find pid");
            }
            else
            {
                equiplabel.enabled = false;
                rolemoneylable.enabled = true;
                roleunlockmoneytype.SetActive(true);
                float fcount = count;
                if (pid.CompareTo("Money_RMB") == 0)
                {
                    fcount = fcount / 100.0f;
                    fcount = (float)System.Math.Round(fcount, 2);
                }
                else
                {
                    fcount = Mathf.Round(fcount);
                }
                // Adds ".png" unless the icon id already contains it.
                string iconid = (itemdata.iconID.Contains(".png")) ? itemdata.iconID : itemdata.iconID + ".png";
                roleunlockmoneytype.GetComponent<TextureLoader>().Reload(iconid);
                rolemoneylable.text = fcount.ToString();
            }
        }
    }
    /// <summary>
    /// Called when a drag ends. It selects the preview whose world x is closest, by absolute
    /// distance, to selectrolepos. The first value below 1000000 wins, and the index comes from
    /// uiroledata rather than from the loop counter.
    /// </summary>
    public void DropNotify(GameObject dragobj)
    {
        int nindex = 0;
        float curstatevalue = 1000000;
        float realValue = 0.0f;
        float cur = 0f;
        int roleCount = 0;
        // The loop count depends on the dragged object's name: every small preview when it matches
        // smallroleroot, m_realBigRoleList.Count otherwise.
        if (dragobj.name.CompareTo(smallroleroot.name) == 0)
        {
            roleCount = m_realRoleList.Count;
        }
        else
        {
            roleCount = m_realBigRoleList.Count;
        }
        for (int i = 0; i < roleCount; ++i)
        {
            float value = 0.0f;
            int index = 0;
            value = selectrolepos.transform.position.x - m_realRoleList[i].transform.position.x;
            index = m_realRoleList[i].transform.GetChild(0).gameObject.GetComponent<uiroledata>().nIndex;
            cur = Mathf.Abs(value);
            if (cur < curstatevalue)
            {
                realValue = value;
                curstatevalue = cur;
                nindex = index;
            }
        }
        SelectRole(nindex);
    }
    /// <summary>
    /// Instantiates the small or large preview prefab under root. It sits at offset times nParam on
    /// x, with identity rotation and uniform scale. For example, small with nParam 3 gives x 360
    /// and scale 1.4. The name is prefixed with nParam and an underscore.
    /// </summary>
    GameObject instance(GameObject root, int nParam, bool isBig)
    {
        GameObject ob = null;
        float offset = 0;
        float Scale = 1;
        if (isBig)
        {
            ob = (GameObject)GameObject.Instantiate(char_3dView_prefeb_big);
            offset = bigoffset;
            Scale = 1.8f;
        }
        else
        {
            ob = (GameObject)GameObject.Instantiate(char_3dView_prefeb);
            offset = smalloffset;
            Scale = 1.4f;
        }
        if (ob != null)
        {
            ob.transform.parent = root.transform;
            ob.transform.localPosition = new Vector3(offset * nParam, 0, 0);
            ob.transform.localRotation = new Quaternion(0, 0, 0, 1);
            ob.transform.localScale = new Vector3(Scale, Scale, Scale);
            ob.name = nParam.ToString() + "_" + ob.name;
        }
        else
        {
            Debug.Log("shop ui :role ob can not initialized");
        }
        return ob;
    }

    /// <summary>
    /// Expects the prefab's first child to carry RoomController and uiroledata. It stores the role
    /// and index there so SelectRole, DropNotify and RoleButtonClick can read them back from any
    /// preview.
    /// </summary>
    GameObject CreateRole(GameObject root, DataSource.Role ro, int nParam, int nIndex, bool isBig)//root为父模型，角色为子模型
    {
        GameObject rt = instance(root, nParam, isBig);//rt对应root子模型对象
        rt.SetActive(true);
        // The instance is marked as loaded on its PrefabLink before it is returned.
        rt.GetComponent<PrefabLink>().loaded = true;
        GameObject roleOb = (rt.transform.GetChild(0)).gameObject;//root子模型的子模型，这里的角色子模型
        roleOb.GetComponent<RoomController>().roleName = ro.id;//角色名称
        roleOb.GetComponent<uiroledata>().role = ro;
        roleOb.GetComponent<uiroledata>().nIndex = nIndex;
        return rt;
    }
    GameObject CreateBigRole(GameObject root, DataSource.Role ro, int nParam, int nIndex)
    {
        return CreateRole(root, ro, nParam, nIndex, true);
    }

    /// <summary>
    /// Called during a drag so previews are shown or hidden as they cross the visible band.
    /// </summary>
    public void DragNotify()
    {
        ShowVisibleRole();
    }

    /// <summary>
    /// Destroy is deferred until the end of the frame, so childCount stays the same while the loop
    /// walks every child.
    /// </summary>
    void DestoryRoles(GameObject root)
    {
        for (int i = 0; i < root.transform.childCount; ++i)
        {
            GameObject ob = (root.transform.GetChild(i)).gameObject;
            Destroy(ob);
        }
    }
}
