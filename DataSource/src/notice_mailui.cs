/*
 * Pop-up that shows a single notice's text under a title chosen by its type. The close button only
 * deactivates the object, and mail_ui's show methods activate it again.
 */
using UnityEngine;

public class notice_mailui : MonoBehaviour {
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

        // SYSTEM selects the "SystemTittle1" string, and every other type selects "SystemTitle2".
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
	}

    void IKnowClick(GameObject ob)
    {
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        // Steps the light 9 degrees each time at least 0.1 s has passed, which comes to no more
        // than about 90 degrees per second.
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
