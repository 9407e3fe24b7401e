/*
 * Fills the display row for one mail and keeps its id. Clicking the claim button sends
 * User.main.GetMail with that id. The server's reply is handled by mail_ui, which removes the row.
 */
using UnityEngine;
using System;

public class mailitem_ui : MonoBehaviour {

    public GameObject reward_texture;
    public UILabel rewardvalue_label;
    public UILabel title_label;
    public UILabel content_label;
    public UILabel sendtime_label;
    public GameObject GetMailButton;
    long mailid;

    string[] strnoticeIcon = {
       "fuli.png",
       "bisai.png",
       "buchang.png",
       "chongzhi.png",
       "gengxin.png",
       "jieri.png"
    };

	void Start () {
        if (GetMailButton)
        {
            UIEventListener.Get(GetMailButton).onClick = OnGetMailClick;
        }
	}

    void OnGetMailClick(GameObject obj)
    {
        User.main.GetMail(MailID);
    }

    public long MailID
    {
        get{return mailid;}
        set { mailid = value;}
    }

    public void SetUI(string strtitle, string strcontent, string rewardiconpath, string rewardvalue,string strsendtime)
    {
        // An empty icon path leaves the texture and value label as they are.
        if (rewardiconpath != string.Empty)
        {
            reward_texture.GetComponent<TextureLoader>().Reload(rewardiconpath);
            rewardvalue_label.text = rewardvalue;
        }

        title_label.text = strtitle;
        content_label.text = strcontent;
        // DateTime.Parse throws FormatException on text it cannot read. The date is shown as
        // year.month.day with no zero padding.
        DateTime time = DateTime.Parse(strsendtime);
        string sendtime = time.Year.ToString() + "." + time.Month.ToString() + "." + time.Day.ToString();
        sendtime_label.text = sendtime; 
    }
}
