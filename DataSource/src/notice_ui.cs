/*
 * Start-up pop-up that shows unread notices one at a time. Each call to ShowNextSystemNotice shows
 * the first system notice still marked IsNew, or if there is none, the first new regular notice,
 * and clears that flag so no notice is shown twice. Start shows the first notice, and when none is
 * pending it pops the top UI layer's stack. Each click shows the next notice, and once all are
 * seen it asks PopWindowMngr for the next window. The light spins the same way as in
 * notice_mailui.
 */
using System.Collections.Generic;
using UnityEngine;

public class notice_ui : MonoBehaviour {
    public UILabel titlelabel; 
    public UILabel MsgLabel;
    public GameObject IKnowButton;
    public GameObject light;
    float m_lasttime;
    public delegate void CloseUICallBack();
    CloseUICallBack m_callback;
    
    public void SetMsg(int nType,string text)
    {
        if (MsgLabel != null)
        {
            MsgLabel.text = text;
        }

        string strTitle = nType == (int)NoticeType.SYSTEM ? DataSource.CDataMngr.GetString("SystemTittle1") : DataSource.CDataMngr.GetString("SystemTitle2");

        titlelabel.text = strTitle;
    }

    public void SetCallback(CloseUICallBack callback) 
    {
        m_callback = callback;
    }

	// Use this for initialization
	void Start () {
        UIEventListener.Get(IKnowButton).onClick = IKnowClick;
        // A status of 0 means nothing was pending, so the window closes itself at once instead of
        // showing an empty message.
        int iStatus = ShowNextSystemNotice();
        if (iStatus == 0)
        {
            // no notice any more
            UIViewCtrl.GetLayer(UIViewLayerId.Top).stack.Pop(true);
        }	
    }

    void IKnowClick(GameObject ob)
    {
        // 如果没有公告了，则弹出下一个窗口
        int iStatus = ShowNextSystemNotice();
        // Status 1 or 2 means another notice has replaced the text and the window stays open.
        if (iStatus == 0)
        {
            // no notice any more
            PopWindowMngr.main.Next();
        }
    }

    // 此函数首先查询系统公告，如果有则显示
    // 如果没有，则显示公告
    // 返回值0--都没有，1--系统公告，2--公告

    public int ShowNextSystemNotice()
    {
        List<NetWork.SystemNotice> systemlist = User.main.GetSystemNotice();
        int count = systemlist.Count;

        bool bFind = false;
        bool bNoticeFind = false;
        for (int i = 0; i < count; ++i)
        {
            // Clearing IsNew before showing means each notice appears once, in list order. All
            // system notices come before any regular ones.
            if (systemlist[i].IsNew)
            {
                systemlist[i].IsNew = false;
                bFind = true;
                SetMsg((int)NoticeType.SYSTEM, systemlist[i].m_strNoticeText);

                break;
            }
        }
        // 找到系统公告
        if (bFind)
        {
            return 1;
        }

        // 如果没有系统公告，则查看公告
        List<NetWork.Notice> noticelist = User.main.GetNotice();
        count = noticelist.Count;

        // Only reached when no system notice was new.
        for (int i = 0; i < count; ++i)
        {
            if (noticelist[i].IsNew)
            {
                noticelist[i].IsNew = false;
                bNoticeFind = true;
                SetMsg((int)NoticeType.NORMAL, noticelist[i].m_strNoticeText);
                break;
            }
            
        }

        if (bNoticeFind == true)
        {
            return 2;
        }

        return 0;
    }

    void Update()
    {
        if (Time.time - m_lasttime >= 0.1)
        {
            m_lasttime = Time.time;
            Quaternion r=light.transform.localRotation;
            Vector3 euler;
            euler = new Vector3();
            euler = r.eulerAngles;
            euler.z += 9;
            r.eulerAngles = euler;
            light.transform.localRotation = r;
        }
    }
}
