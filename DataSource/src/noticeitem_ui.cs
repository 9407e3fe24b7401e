/*
 * Display row for one notice. It stores the title, content and time, picks an icon by act type and
 * formats the date. Clicking the bar passes the stored content to the callback given by mail_ui.
 */
using UnityEngine;
using System;

public class noticeitem_ui : MonoBehaviour {

    public GameObject reward_texture;
    public UILabel title_label;
    public UILabel content_label;
    public UILabel sendtime_label;
    public GameObject ClickBar;

    string m_strTitle;
    string m_strNoticecontent;
    string m_strSendtime;
    ShowMsg m_callback;//邮件ui

    /// <summary>
    /// Stays -1 until mail_ui assigns the row's position in its list.
    /// </summary>
    int m_nIndex=-1;
    //对应后面的活动类型，用来加载图片
    string[] strnoticeIcon = {
       "fuli.png",
       "bisai.png",
       "buchang.png",
	   "chongzhi.png",
	   "gengxin.png",
	   "jieri.png",
       "xitong.png"
	};

	// Use this for initialization
	void Start () {
        if (ClickBar)
        {
            UIEventListener.Get(ClickBar).onClick = OnGetMailClick;
        }
    }
	
    public int NoticeIndex
    {
        get { return m_nIndex; }
        set { m_nIndex = value; }
    }

    //设置点击回调，通知邮件ui显示notice
    public void SetShowNoticeCallBack(ShowMsg callback)
    {
        m_callback = callback;
    }

    //点击
    void OnGetMailClick(GameObject obj)
    {
        Debug.Log("click notice!!");
        // SetShowNoticeCallBack must have been called before a click. Invoking a null delegate
        // throws NullReferenceException.
        m_callback(m_strNoticecontent);
    }

    public delegate void ShowMsg(string strText);
    
    public void SetUI(int acttype, string strtitle, string strNoticeContent, string strsendtime)
    {
        m_strTitle = strtitle;
        m_strNoticecontent = strNoticeContent;
        m_strSendtime = strsendtime;

        // Out-of-range types fall back to the first icon. For example, 7 or -1 both load "icon/"
        // plus entry 0.
        if (acttype >= strnoticeIcon.Length || acttype < 0)
        {
            acttype = 0;
        }
        reward_texture.GetComponent<TextureLoader>().Reload("icon/" + strnoticeIcon[acttype]);
        title_label.text = strtitle;
        content_label.text = strNoticeContent;

        // Parsing throws FormatException on text it cannot read. The output is year.month.day with
        // no zero padding.
        DateTime time = DateTime.Parse(strsendtime);
        string sendtime = time.Year.ToString() + "." + time.Month.ToString() + "." + time.Day.ToString();
        sendtime_label.text = sendtime;
    }

}
