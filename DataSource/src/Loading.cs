/*
 * Shows a network loading indicator and hides it when every awaited message type has arrived or
 * ten seconds have passed. StartLoading with message types shows the loading view and records
 * those types. Each received message removes one matching entry through the callback registered in
 * Awake, and EndLoading hides the view and clears the list. The single instance is found on first
 * use through main.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using NetMsg;

public class Loading : MonoBehaviour {
    private static Loading m_loading = null;
    private bool m_bStartAni;
    private float m_fStartAniTime;

    /// <summary>
    /// Message types still awaited. A type listed twice must arrive twice, because each message
    /// removes only one entry.
    /// </summary>
    private List<MsgType> m_listMsg = new List<MsgType>();

    void Awake() {
        User.main.net.RegMessageCallback(RecvMsg);
    }

    void Update() {
        // The ten-second timeout is measured from the most recent StartLoading.
        if(m_bStartAni && Time.time - m_fStartAniTime > 10.0f) { EndLoading(); }
    }

    public static Loading main {
        get {
            if(m_loading == null) {
                m_loading = FindObjectOfType<Loading>();
            }
            return m_loading;
        }
    }

    void RecvMsg(int nMsgType, ArrayList args) {
        // With nothing awaited, incoming messages are ignored, so unrelated traffic cannot call
        // EndLoading.
        if (m_listMsg.Count == 0)
        {            
            return;
        }

        CheckMsg(nMsgType);
    }

    private UILoading LoadingUI {
        get {
            UILoading loadingUI = FindObjectOfType<UILoading>();

            if(loadingUI != null) { return loadingUI; }

            return null;
        }
    }

    private void CheckMsg(int nMsgType)
    {
        // Remove drops one occurrence; a type that is not listed leaves the list unchanged, but
        // the empty check below still runs.
        bool bBoo       = m_listMsg.Remove((MsgType)nMsgType);

        if(m_listMsg.Count == 0)
        { EndLoading(); }
    }

    public void StartLoading()
    {
        // Both StartLoading overloads and EndLoading do nothing when no UILoading exists in the
        // scene, so their state stays as it was.
        if(LoadingUI != null)
        {
            LoadingUI.PlayAni(true);
            m_fStartAniTime = Time.time;
            m_bStartAni = true;
        }
    }

    public void StartLoading(params MsgType[] msgType)
    {
        if(LoadingUI != null)
        {
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.UINetLoading);
            SetWaitMsgType( msgType );
            m_fStartAniTime = Time.time;
            m_bStartAni     = true;
        }
    }

    public void EndLoading()
    {
        if(LoadingUI != null)
        {
            UIViewCtrl.GetLayer(UIViewLayerId.Top).Show(UIViewId.None);
            LoadingUI.StopAni();
            m_listMsg.Clear();
            m_bStartAni     = false;
            m_fStartAniTime = 0.0f;
        }
    }

    /// <summary>
    /// Appends to the existing list without clearing it, so repeated calls accumulate.
    /// </summary>
    public void SetWaitMsgType(params MsgType[] msgType)
    {
        foreach (MsgType mt in msgType)
        {
            m_listMsg.Add(mt);
        }
    }
}
