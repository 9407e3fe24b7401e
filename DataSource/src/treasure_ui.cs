/*
 * Runs a two-tab treasure screen. The first tab builds one row per treasure id from CDataMngr,
 * picks a row prefab by how many fragments the treasure needs, and derives each row's state from
 * the inventory and the equipping role. It also hands InitTreasureUI to every row as its refresh
 * callback. The second tab shows three exchange offers whose ids and roll time persist in
 * LocalData. These are rerolled when the saved time falls in an earlier hour or day, and
 * treasure_exchange_ui can reroll single slots through a callback. Start must run before any
 * exchange method, since it creates the id slots.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DataSource;

public class treasure_ui : MonoBehaviour
{
    public GameObject itemroot;
    public GameObject prefeb_4mask;
    public GameObject prefeb_9mask;
    public GameObject prefeb_16mask;

    public GameObject[] buttons;
    public GameObject view;
    public GameObject exchangepanel;

    public GameObject[] exchange;
    public GameObject[] Pages;

    public UILabel CounterLabel = null;
    public GameObject Treasure_Can_Update_Flag;
    
    /// <summary>
    /// 0 while the treasure tab is open, 1 for the exchange tab; only 1 lets Update run the
    /// countdown.
    /// </summary>
    private int m_nTabType = 0;
    private string m_buttonbg_sel_name = "yeqianxz";
    private string m_buttonbg_nosel_name = "yeqianwx";

    /// <summary>
    /// 0-255 RGB gradient ends for tab labels, divided by 256 when applied.
    /// </summary>
    private Vector3 m_button_nosel_color1 = new Vector3(48, 180, 255);
    private Vector3 m_button_nosel_color2 = new Vector3(10, 37, 69);
    private Vector3 m_button_sel_color1 = new Vector3(158, 65, 2);
    private Vector3 m_button_sel_color2 = new Vector3(88, 24, 4);
    
    private List<GameObject> m_TreasureList = new List<GameObject>();
    private List<DataSource.ExchangeData> m_curExchange = new List<DataSource.ExchangeData>();
    /// <summary>
    /// Second of the last counter redraw, so SetCounter redraws at most once per wall-clock second.
    /// </summary>
    private int m_nLastSecond = -1;
    /// <summary>
    /// Starts at -1 and is set only when RefreshExchangeItem finds no saved time.
    /// </summary>
    private int m_nLastHour = -1;
    
    private string m_lastSaveTime = string.Empty;
    /// <summary>
    /// Holds DateTime.Now.ToString() of the last roll and is read back with DateTime.Parse, so both
    /// ends rely on the same date format.
    /// </summary>
    private LocalData m_savedatetime = new LocalData(ENUM_UI_PARAM.E_UI_TREASURE_LAST_REFRESHTIME);
    /// <summary>
    /// Three persisted exchange ids, one per slot. The elements stay null until Start creates them.
    /// </summary>
    private LocalData[] m_saveitem = new LocalData[3];

    /// <summary>
    /// Moves both scroll areas back to their origin and zeroes the view panel's clip offset, so a
    /// tab switch starts at the top.
    /// </summary>
    private void ResetScrollPosition()
    {
        view.transform.localPosition = new Vector3(0, 0, 0);
        UIPanel panel1 = view.GetComponent<UIPanel>();
        panel1.clipOffset = new Vector2(0, 0);

        exchangepanel.transform.localPosition = new Vector3(0, 0, 0);
        UIPanel panel2 = view.GetComponent<UIPanel>();
        panel2.clipOffset = new Vector2(0, 0);


    }


    /// <summary>
    /// Returns the three offers to show and persists them. A missing or empty saved time gives a
    /// fresh roll. Otherwise the saved offers are reused only while now shares year, month, day and
    /// hour with the saved time. Saved at 14:05, a call at 14:59 keeps them, while 15:00 the same
    /// day or 14:10 the next day rolls new ones and saves the new time and ids.
    /// </summary>
    public List<DataSource.ExchangeData> RefreshExchangeItem()
    {
        m_lastSaveTime = m_savedatetime.GetString();



        if (m_savedatetime.valid == false || m_lastSaveTime.CompareTo(string.Empty) == 0)
        {
            DateTime now = System.DateTime.Now;
            m_nLastHour = now.Hour;
            List<DataSource.ExchangeData> ls = RandomGetThree();
            m_savedatetime.SetString(now.ToString());

            for (int i = 0; i < 3; i++)
            {
                m_saveitem[i].SetInt(ls[i].m_id);
            }

            return ls;

        }
        else
        {
            DateTime lastUpdateTime = System.DateTime.Parse(m_lastSaveTime);
            DateTime now = System.DateTime.Now;
            if (now.Year == lastUpdateTime.Year && now.Month == lastUpdateTime.Month && now.Day == lastUpdateTime.Day)
            {
                if (now.Hour == lastUpdateTime.Hour)
                {
                    List<DataSource.ExchangeData> ls = new List<DataSource.ExchangeData>();
                    for (int i = 0; i < 3; i++)
                    {
                        // Rebuilt from the saved ids, so the slots keep their order.
                        ls.Add(CDataMngr.GetExchangeByID(m_saveitem[i].GetInt()));
                    }

                    return ls;

                }
                else
                {
                    List<DataSource.ExchangeData> ls = RandomGetThree();
                    m_savedatetime.SetString(now.ToString());
                    for (int i = 0; i < 3; i++)
                    {
                        m_saveitem[i].SetInt(ls[i].m_id);
                    }

                    return ls;
                }
            }
            else
            {
                List<DataSource.ExchangeData> ls = RandomGetThree();
                m_savedatetime.SetString(now.ToString());

                for (int i = 0; i < 3; i++)
                {
                    m_saveitem[i].SetInt(ls[i].m_id);
                }

                return ls;
            }


        }

    }

    /// <summary>
    /// Rerolls one slot after an exchange, where nExchangeID is the id of the offer used. For saved
    /// slots [5, 8, 2] and id 8, slot 1 gets a random offer not among the three, and the new ids
    /// are saved. An id matching no slot replaces slot 0. The saved time is untouched, so the
    /// hourly reroll keeps its schedule.
    /// </summary>
    private void RefreshExchangeUI(int nExchangeID)
    {
        List<DataSource.ExchangeData> ExchangeUIDataList = new List<DataSource.ExchangeData>();
        List<DataSource.ExchangeData> AllExchangeDataList = CDataMngr.GetExchange();
        int nRefreshIndex = 0;
        for (int i = 0; i < 3; i++)
        {
            DataSource.ExchangeData tdata = CDataMngr.GetExchangeByID(m_saveitem[i].GetInt());
            if (nExchangeID == tdata.m_id)
            {
                nRefreshIndex = i;
            }

            ExchangeUIDataList.Add(tdata);
            // Removing the current offers keeps the replacement different from all three. At least
            // one offer must remain, or the pick below indexes an empty list.
            AllExchangeDataList.Remove(ExchangeUIDataList[i]);
        }

        int nStart = 0;
        int nEnd = AllExchangeDataList.Count;
        int nIndex = RandomSelect(nStart, nEnd);
        ExchangeUIDataList.Remove(ExchangeUIDataList[nRefreshIndex]);
        ExchangeUIDataList.Insert(nRefreshIndex, AllExchangeDataList[nIndex]);

        for (int i = 0; i < m_saveitem.Length; i++)
        {
            m_saveitem[i].SetInt(ExchangeUIDataList[i].m_id);
        }

        InitExchangeUI(ExchangeUIDataList);

    }

    /// <summary>
    /// Shows the time left until the next full hour. At 14:37:05 that is 3600 - (37*60 + 5) = 1375
    /// seconds, shown as 00:22:55; at 14:00:00 it reads 00:60:00.
    /// </summary>
    private void SetCounter()
    {
        DateTime now = System.DateTime.Now;

        if (m_nLastSecond == now.Second)
            return;

        m_nLastSecond = now.Second;

        int nMin = now.Minute;
        int nSecond = now.Second;

        int nLastSecond = 60 * 60 - (nMin * 60 + nSecond);

        int nIntervalMin = nLastSecond / 60;
        int nIntervalSec = nLastSecond % 60;
        string strMinText = nIntervalMin >= 10 ? nIntervalMin.ToString() : "0" + nIntervalMin.ToString();
        string strSecText = nIntervalSec >= 10 ? nIntervalSec.ToString() : "0" + nIntervalSec.ToString();
        CounterLabel.text = "00:" + strMinText + ":" + strSecText;

        // When the hour differs from m_nLastHour, the slots are repainted through
        // RefreshExchangeItem. That keeps the saved offers if the saved time is in the current
        // hour and rolls new ones otherwise.
        if (m_nLastHour != now.Hour)
        {
            InitExchangeUI(RefreshExchangeItem());
        }

    }
    
    void Update()
    {



        if (m_nTabType == 1)
            SetCounter();
        // Checked every frame on either tab, so the flag follows GetCanUpdateTreasureCount as soon
        // as it changes.
        if (User.main.GetCanUpdateTreasureCount() > 0)
        {
            Treasure_Can_Update_Flag.SetActive(true);
        }
        else 
        {
            Treasure_Can_Update_Flag.SetActive(false);
        }
    }
    
    void Start()
    {
        // Created first because the exchange tab, the countdown and the reroll callback all read
        // these slots.
        m_saveitem[0] = new LocalData(ENUM_UI_PARAM.E_UI_TREASURE_ITEMID1);
        m_saveitem[1] = new LocalData(ENUM_UI_PARAM.E_UI_TREASURE_ITEMID2);
        m_saveitem[2] = new LocalData(ENUM_UI_PARAM.E_UI_TREASURE_ITEMID3);
        

        UIEventListener.Get(buttons[0]).onClick = OnTreasureTab;
        UIEventListener.Get(buttons[1]).onClick = OnExchangeTab;
        

        m_TreasureList.Clear();
        m_curExchange.Clear();

        OnTreasureTab(buttons[0]);
    }

    /// <summary>
    /// Fills one exchange widget per offer, so ls must not hold more entries than exchange has.
    /// Item names are empty when the item data is missing, and the owned count of the given item is
    /// 0 when it is not in the inventory. The reroll callback is set again on each fill.
    /// </summary>
    private void InitExchangeUI(List<DataSource.ExchangeData> ls)
    {
        for (int i = 0; i < ls.Count; i++)
        {
            DataSource.ExchangeData item = ls[i];

            DataSource.ItemData from_data = CDataMngr.GetItemData(item.m_strPidfrom);
            DataSource.ItemData to_data = CDataMngr.GetItemData(item.m_strPidto);

            string from_itemname = from_data == null ? string.Empty : CDataMngr.GetString(from_data.nameIndex);
            string to_itemname = to_data == null ? string.Empty : CDataMngr.GetString(to_data.nameIndex);

            DataSource.Items.Item frompItem = User.main.itemMngr.Find(item.m_strPidfrom);

            int nOwnCount = frompItem == null ? 0 : frompItem.count;
            
            treasure_exchange_ui poUI = exchange[i].GetComponent<treasure_exchange_ui>();
            if (poUI != null)
            {
                poUI.SetCallback(RefreshExchangeUI);
                poUI.SetUI(from_itemname, from_data.iconID, nOwnCount, item.m_nCountfrom, to_itemname, to_data.iconID, item.m_nCountto, item.m_id);
            }

        }

    }
    
    /// <summary>
    /// Draws three offers without repeats by removing each pick before the next draw, so the list
    /// needs at least three entries.
    /// </summary>
    private List<DataSource.ExchangeData> RandomGetThree()
    {
        List<DataSource.ExchangeData> AllExchangeDataList = CDataMngr.GetExchange();
        List<DataSource.ExchangeData> ret = new List<DataSource.ExchangeData>();
        for (int i = 0; i < 3; i++)
        {
            int nStart = 0;
            int nEnd = AllExchangeDataList.Count;
            int nIndex = RandomSelect(nStart, nEnd);
            ret.Add(AllExchangeDataList[nIndex]);

            AllExchangeDataList.Remove(AllExchangeDataList[nIndex]);

        }

        return ret;
    }

    /// <summary>
    /// Unity's integer Range excludes the upper bound, so with 0 and a list count n the index runs
    /// from 0 to n-1.
    /// </summary>
    private int RandomSelect(int nStart, int nEnd)
    {
        return UnityEngine.Random.Range(nStart, nEnd);
    }
    private void ClearTreasureList()
    {
        for (int i = 0; i < m_TreasureList.Count; i++)
        {
            CreateUtility.Destroy(m_TreasureList[i]);
        }

        m_TreasureList.Clear();
    }

    private void InitTreasureUI()
    {
        ClearTreasureList();

        int i = 0;
        string[] strTreasurePidArray = CDataMngr.GetAllTreasurePid();
        foreach (string strPid in strTreasurePidArray)
        {
            int nSuipianCount = 0;
            int nTreasureCount = 0;
            int nState = 0;
            
            // These placeholder texts stay when neither the inventory nor the item data has this
            // pid.
            string strTitle = "title";
            string strDesc = "desc";
            string strLct = "lct";
            string strTreasureIcon = string.Empty;
            string strSuipianPid = string.Empty;

            int nMaskType = 0;

            // An owned treasure takes its name, text and icon from the inventory item, and its
            // state from the equipping role. The current role gives 2, another role 3, and none 1,
            // with roles matched by name. Unowned treasures keep state 0 and read static item data
            // instead.
            DataSource.Items.Item item = User.main.itemMngr.Find(strPid);
            if (item != null)
            {
                DataSource.Items.Treasure treasure = (DataSource.Items.Treasure)item;
                
                strTitle = treasure.name;

                strDesc = treasure.text;

                strTreasureIcon = treasure.icon;

                
                DataSource.Role role = User.main.FindEquipTreasureRole(strPid);
                if (role != null)
                {
                    if (role.name.CompareTo(User.main.currentRole.name) == 0)
                    {
                        nState = 2;
                        strLct = User.main.currentRole.name;
                    }
                    else
                    {
                        nState = 3;
                        strLct = role.name;
                    }
                }
                else
                {
                    nState = 1;
                }

            }
            else
            {
                DataSource.ItemData treasureitem = CDataMngr.GetItemData(strPid);
                if (treasureitem != null)
                {
                    strTitle = CDataMngr.GetString(treasureitem.nameIndex);
                    
                    strDesc = CDataMngr.GetString(treasureitem.textIndex);
                    
                    strTreasureIcon = treasureitem.iconID;

                }

            }


            // Level-0 treasure data gives the fragment pid and the needed count. The description
            // is rewritten with the first effect's operation and value.
            DataSource.TreasureData data = CDataMngr.GetTreasureData(strPid, 0);
            if (data != null)
            {
                strSuipianPid = data.consume.pid;
                nTreasureCount = data.consume.count;

                strDesc = EffectTextMaker.GetNoLevelupEffectString(strDesc, data.effect[0].op, data.effect[0].value);


            }

            DataSource.Items.Item suipianitem = User.main.itemMngr.Find(strSuipianPid);
            if (suipianitem != null)
            {
                nSuipianCount = suipianitem.count;
            }
                        

            // A count of 4 uses the 4-mask prefab and 9 the 9-mask one. Any other count, including
            // 0 when there is no treasure data, uses the 16-mask prefab.
            if (nTreasureCount == 4)
            {
                nMaskType = 0;


            }
            else if (nTreasureCount == 9)
            {
                nMaskType = 1;

            }
            else
            {
                nMaskType = 2;
            }


            GameObject obj = null;
            obj = instance(i, nMaskType);
            obj.name = i.ToString() + "_" + obj.name;
            m_TreasureList.Add(obj);
            obj.SetActive(true);
            obj.GetComponent<PrefabLink>().loaded = true;


            treasure_item_ui ui = obj.GetComponentInChildren<treasure_item_ui>();
            // Passing this method as the callback makes any unlock or equip in a row rebuild every
            // row.
            ui.SetCallBack(InitTreasureUI);
            ui.SetPID(strPid);
            ui.SetUI(strTreasureIcon, strTitle, strDesc, nSuipianCount, nTreasureCount, nState, strLct);

            i++;

        }

        // Toggling the view off and on makes components under it run their disable and enable
        // handlers with the new rows in place.
        view.SetActive(false);
        view.SetActive(true);

    }

    void OnTreasureTab(GameObject obj)
    {
        m_nTabType = 0;
        
        ResetScrollPosition();
        
        ChangeButtonUI(obj);

        Pages[0].SetActive(true);
        Pages[1].SetActive(false);

        InitTreasureUI();
    }

    void OnExchangeTab(GameObject obj)
    {
        m_nTabType = 1;
        ResetScrollPosition();
        
        ChangeButtonUI(obj);

        Pages[1].SetActive(true);
        Pages[0].SetActive(false);

        // Loads the persisted offers, or newly rolled ones when the saved hour has passed.
        InitExchangeUI(RefreshExchangeItem());


    }

    /// <summary>
    /// Restyles every tab button by reference comparison: the clicked one gets the selected sprite
    /// and gradient, all others the unselected pair.
    /// </summary>
    void ChangeButtonUI(GameObject button)
    {
        for (int i = 0; i < buttons.Length; i++)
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
    /// Clones the prefab for the mask type, parents it under itemroot, and stacks rows 323 units
    /// apart downward, so index 2 sits at y = -646. Rotation and scale are reset so the parent
    /// alone places the row. Any other type logs and returns null.
    /// </summary>
    GameObject instance(int nIndex,int nType)
    {
        GameObject obj = null;

        switch (nType)
        {

            case 0:
                obj = (GameObject)GameObject.Instantiate(prefeb_4mask);
                break;
            case 1:
                obj = (GameObject)GameObject.Instantiate(prefeb_9mask);
                break;
            case 2:
                obj = (GameObject)GameObject.Instantiate(prefeb_16mask);
                break;

        }

        if (obj != null)
        {
            obj.transform.parent = itemroot.transform;
            obj.transform.localPosition = new Vector3(0, (float)nIndex * -323, 0);
            obj.transform.localRotation = new Quaternion(0, 0, 0, 1);
            obj.transform.localScale = new Vector3(1f, 1f, 1f);

        }
        else
        {
            Debug.Log("treasure ui :ob can not initialized");
        }

        return obj;
        
    }
}
