/*
 * Coordinates server login and request waiting, guarded by two 15-second timeouts. GameLogin shows
 * the game-loading overlay, starts the login timer and logs in through a newly added AutoLogin. In
 * RecvMsg, a character sync triggers the logon award request, and the award reply chooses a popup,
 * stops the timer and ends loading. OpenLoading queues an expected reply type and shows the
 * network overlay. Every received message is checked against that queue, and the overlay closes
 * once the queue empties or the loading timer runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetMsg;
using System;

public class UINetMsg : MonoBehaviour
{

    private static UINetMsg m_instance = null;
    private float openNetStartTime = 0.0f;
    private float openLoadingStartTime = 0.0f;
    private bool GameLoginStart = false;
    /// <summary>
    /// Pending reply types, one entry per OpenLoading call, so a duplicated type needs one reply
    /// for each entry.
    /// </summary>
    private List<MsgType> m_listMsg = new List<MsgType>(); //attention!!!
    private bool startNet = false;

    public UINetMsg()
    {

    }

    void Start()
    {
        if (User.main != null)
        {
            User.main.net.RegMessageCallback(RecvMsg);
        }
    }

    void OnDestroy()
    {
        if (User.main != null)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Uses real time since startup, so both timeouts keep running even when Time.timeScale is
        // zero.
        if (GameLoginStart && (Time.realtimeSinceStartup - openNetStartTime) > 15.0f)
        {
            Debug.Log(">>>>>>>>>>>>>>>login超时，未收到消息");
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UINetConnectPrompt);
            GameLoginStart = false;
        }
        if (startNet && (Time.realtimeSinceStartup - openLoadingStartTime) > 15f)
        {
            Debug.Log(">>>>>>>>>>>>>>>网络连接超时，未收到消息");
            CloseLoading();
            startNet = false;
        }
    }


    /// <summary>
    /// Finds the first UINetMsg in the scene on first access and caches it.
    /// </summary>
    public static UINetMsg main
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = GameObject.FindObjectOfType<UINetMsg>();
            }
            return m_instance;
        }
    }

    public void GameLogin()
    {
        UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.GameLoading, MsgType.INVALID_MSG);
        openNetStartTime = Time.realtimeSinceStartup;
        GameLoginStart = true;

        // Each call adds another AutoLogin component to this object, including calls made through
        // Reconnect.
        AutoLogin autoLogin = this.gameObject.AddComponent<AutoLogin>();
        if (autoLogin != null)
        {
            autoLogin.Login(LoginCallback);
        }
    }

    public void OpenLoading(MsgType type)
    {
        startNet = true;
        // Restarted on every call, so the timeout counts from the most recent request.
        openLoadingStartTime = Time.realtimeSinceStartup;
        Debug.Log(">>>>>>>>>>>>>CheckMsg:msgtype=" + type);
        m_listMsg.Add(type);
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UINetLoading);
    }

    public void CloseLoading()
    {
        if (m_listMsg.Count != 0)
            m_listMsg.Clear();
        UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
    }

    public void Reconnect()
    {
        GameLogin();
    }


    public void AssetLoadCompleted()
    {
        if (User.main != null)
        {
            User.main.net.RegMessageCallback(RecvMsg);
        }
    }

    private void LoginCallback(bool bLogin)
    {
        if (bLogin)
        {
            return;
        }
        else
        {
            Debug.Log(">>>>>>>>>>>>>>>>>>>login error.....");
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UINetConnectPrompt);
        }
    }


    private void RecvMsg(Int32 nMsgType, System.Collections.ArrayList args)
    {
        switch (nMsgType)
        {
            case (int)NetMsg.MsgType.GS2C_SYNC_CHARINFO:
                User.main.LoadLogonAward();
                Debug.Log("GS2C_SYNC_CHARINFO>>>>>>>>>>>>>>>>>>>>>>>>>");
                break;

            case (int)NetMsg.MsgType.GS2C_SYSTEM_NOTICE_NOTIFY:
                Debug.Log("GS2C_SYSTEM_NOTICE_NOTIFY>>>>>>>>>>>>>>>>>>>>>>>>>");
                break;
            case (int)NetMsg.MsgType.GS2C_LOAD_LOGON_AWARD_RETURN:
                Debug.Log("GS2C_LOAD_LOGON_AWARD_RETURN>>>>>>>>>>>>>>>>>>>>>>>>>");
                // A result of zero opens the logon award window; any other value shows the system
                // notice instead.
                int result = (int)args[0];
                if (result == 0)
                {
                    PopWindowMngr.main.PopupWindow(UIViewId.UILogonAward);
                }
                else
                {
                    PopWindowMngr.main.PopupWindow(UIViewId.UISystemNotice);
                }
                // Clearing the flag here stops Update from reporting a login timeout once the
                // award reply has arrived.
                GameLoginStart = false;
                UIAssetLoading.main.EndLoading(UIAssetLoading.LoadingType.GameLoading);
                
                break;

        }

        if (m_listMsg.Count == 0)
            return;
        CheckMsg(nMsgType);
    }

    private void CheckMsg(Int32 nMsgType)
    {
        Debug.Log(">>>>>>>>>>>>>CheckMsg:msgtype=" + nMsgType);
        // Removes only the first matching entry. For example, after OpenLoading(A) and
        // OpenLoading(B), reply A leaves [B] and the overlay stays until B arrives.
        bool bFlag = m_listMsg.Remove((MsgType)(nMsgType));
        if (m_listMsg.Count == 0)
        {
            startNet = false;
            CloseLoading();
        }

    }
}
