/*
 * Drives the competition list screen. Awake registers RecvMsg with the network layer before Start
 * logs in. Once login succeeds, LoadWeekdayActivity either sends a fresh activity query, whose
 * reply reaches RecvMsg and then LoadWeekdayReturn, or reuses the cached data at once.
 * LoadWeekdayReturn builds one row per activity under itemroot, records each row in newObjs so
 * OnDestroy can remove it, and opens the rename popup when the character has no name. A
 * name-change reply hides that popup and refreshes the name label.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using NetWork;
using DataSource;
using NetMsg;

public class competition_ui : MonoBehaviour
{
    public GameObject prefeb_activity;
    public GameObject itemroot;
    public GameObject changename;
    public UILabel charname_label;
    public GameObject charicon;

    /// <summary>
    /// Vertical spacing between rows in itemroot local units. Row i sits at y = i * -290, so the
    /// third row (i = 2) is at -580.
    /// </summary>
    float item_between_distance=-290f;
    List<GameObject> newObjs = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        Debug.LogWarning("pvp start!");

        // 登录
        AutoLogin auto = gameObject.AddComponent<AutoLogin>();
        // LoadWeekdayActivity runs as the login callback and receives the login result.
        auto.Login(LoadWeekdayActivity);

        //显示名字、形象
        ShowNameAndIcon();
    }

    void ShowNameAndIcon()
    {
        //名字
        if (string.IsNullOrEmpty(User.main.info.CharName))
            charname_label.text = CDataMngr.GetString("No_Name");
        else
            charname_label.text = User.main.info.CharName;

        //形象
        if (User.main.currentRole!=null)
        {
            charicon.GetComponent<TextureLoader>().Reload(User.main.currentRole.data.m_nIconID);
        }
    }
    void RecvMsg(int nMsgType, System.Collections.ArrayList args)
    {
        switch (nMsgType)
        {
            case (int)MsgType.GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN:
                LoadWeekdayReturn();
                break;
            //setname
            case (int)MsgType.GS2C_CHANGE_CHAR_NAME_RETURN:
                Debug.Log("ChangeName OKKKK!!");
                ChangeNameReturn();
                break;
        }
    }
    void ChangeNameReturn()
    {
        changename.SetActive(false);
        if (string.IsNullOrEmpty(User.main.info.CharName))
            charname_label.text = CDataMngr.GetString("No_Name");
        else
            charname_label.text = User.main.info.CharName;
    }
    void LoadWeekdayReturn()
    {
        Debug.Log("get weekday data!");
        List<WeekdayActivityData> alldata = User.main.GetAllWeekdayActivityData();
        if (alldata.Count != 0)
        {
            // 排序，正在进行中置前
            alldata.Sort(delegate(WeekdayActivityData left, WeekdayActivityData right)
            {
                return left.m_nState - right.m_nState;
            });
            // 刷新列表
            for (int i = 0; i < alldata.Count; i++)
            {
                WeekdayActivityData odata = alldata[i];
                GameObject nGObeject = instance(i);
                if (nGObeject != null)
                {
                    // load show
                    nGObeject.SetActive(true);
                    nGObeject.GetComponent<PrefabLink>().loaded = true;

                    competition_item_ui panel = nGObeject.GetComponentInChildren<competition_item_ui>();
                    panel.SetUI(odata.m_strActivityid, odata.m_nActtype, odata.m_strTitle, odata.m_strDesc, odata.m_nSecondtoend, odata.m_nSecondTotal, odata.m_nState);

                    newObjs.Add(nGObeject);
                }
            }
        }
        // 显示变名弹窗
        if (string.IsNullOrEmpty(User.main.info.CharName))
        {
            changename.SetActive(true);
        }
        else
        {
            changename.SetActive(false);
        }
    }

    void LoadWeekdayActivity(bool bLogin)
    {
        if (bLogin)
        {
            // Throttles the server query to one per 10 seconds of game time. Within that window
            // the data cached from the last query is shown immediately through LoadWeekdayReturn.
            if (Time.time - User.main.LastQueryWeekdayTime >= 10.0f )
            {
                // The loading overlay is keyed to the reply message type, which RecvMsg routes to
                // LoadWeekdayReturn.
                UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.NetMsgLoading, MsgType.GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN);

                User.main.LoadWeekdayActivity();
                User.main.LastQueryWeekdayTime = Time.time;
            }
            else
            {
                LoadWeekdayReturn();
            }
        }
        else
        {
            Debug.Log("loadweekday fail: network error!!");
        }
    }
    GameObject instance(int nIndex)
    {
        GameObject component;
        // Returns null when there is no prefab. If only itemroot is missing, the clone is still
        // returned, unparented and at its default transform.
        component = (prefeb_activity != null) ? (GameObject)Instantiate(prefeb_activity) : null;
        if (component != null && itemroot != null)
        {
            component.transform.parent = itemroot.transform;
            component.transform.localPosition = new Vector3(0f, nIndex * item_between_distance, 0f);
            component.transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
            component.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        else
            Debug.Log("treasure ui :ob can not initialized");
        return component;
    }
    void Awake()
    {
        Debug.LogWarning("pvp111 reg callback!!");
        // Registered in Awake so the handler is in place before Start begins login and before any
        // query reply can arrive.
        User.main.net.RegMessageCallback(RecvMsg);
    }
    void OnDestroy()
    {
        if (User.main != null)
        {
            // Pairs with the registration in Awake.
            User.main.net.UnRegMessageCallback(RecvMsg);

            Debug.LogWarning("pvp unreg callback!!");
        }
        //移除预设体脚本挂接的控件
        for (int i = 0; i < newObjs.Count; i++)
        {
            CreateUtility.Destroy(newObjs[i]);
        }
    }
}
