/*
 * Drives one row of the weekday competition list. SetUI stores the activity id, picks an icon for
 * types 0 to 3 and fills in the title and description. It then either starts a live countdown for
 * an open activity (state 0) or shows the ended layout (state 1). While counting, Update
 * recomputes the seconds left from the stored start time and redraws the time text and bar width;
 * at zero it marks the User's activity data as ended. The buttons write the activity id onto User
 * (plus the countdown start time for info and join) before opening a page or starting the
 * competition scene.
 */
using UnityEngine;
using NetMsg;

public class competition_item_ui : MonoBehaviour
{
    public GameObject info_button;
    public GameObject range_button;
    public GameObject join_button;
    public GameObject activityicon;
    public UILabel activity_title;
    public UILabel activity_desc;
    public UISprite progress_sprite;
    public UILabel progress_time;
    public GameObject EndButton;
    public GameObject ProgressBar;


    /// <summary>
    /// Full width of the progress sprite; the ended layout uses this value as it is.
    /// </summary>
    private int m_nMaxprogresslength = 426;
    private string[] strIconName = { "icon/jingjijuli.png", "icon/jingjijinbi.png", "icon/jingjijifen.png", "icon/jingjidaoju.png" };
    int m_nSecondtoEnd = 0;
    int m_nSecondTotal = 0;
    bool m_bStarttoCounting = false;
    float m_fTimeStartCounting = 0;
    string m_strActivityid=null;
    // Use this for initialization
    void Start()
    {

        if ((bool)info_button)
        {
            UIEventListener l = UIEventListener.Get(this.info_button);
            l.onClick = OnInfoClicked;
        }
        if ((bool)range_button)
        {
            UIEventListener l = UIEventListener.Get(this.range_button);
            l.onClick = OnRangeClicked;
        }
        if ((bool)join_button)
        {
            UIEventListener l = UIEventListener.Get(this.join_button);
            l.onClick = OnJoinClicked;
        }
    }

    void SetActivityState(bool bShow)
    {
        Debug.Log("setactivity" + bShow.ToString());
        // An open activity shows the progress bar and join button; an ended one shows only the end
        // button.
        EndButton.SetActive(!bShow);
        ProgressBar.SetActive(bShow);
        join_button.SetActive(bShow);
    }

    // Update is called once per frame
    void Update()
    {
        if (m_bStarttoCounting)
        {
            float fSecondPassd = Time.time - m_fTimeStartCounting;
            // The cast truncates toward zero. With 10 seconds left at the start and 9.5 elapsed,
            // 0.5 becomes 0 and the row switches to ended.
            int nSecondtoend = (int)(m_nSecondtoEnd - fSecondPassd);
            int second = 0;
            if (nSecondtoend <= 0)
            {
                NetWork.WeekdayActivityData actdata = User.main.GetWeekdayActivityData(m_strActivityid);
                if (actdata != null)
                {
                    actdata.m_nState = 1;
                }
                SetActivityState(false);
                m_bStarttoCounting = false;
            }
            else
            {
                UpdateProgress(nSecondtoend);
            }
        }
    }
    void OnInfoClicked(GameObject ob)
    {
        User.main.CurWeekdayActivityID = m_strActivityid;
        // Passing the start time lets SetUI, when it rebuilds a row, continue the same countdown
        // instead of restarting it.
        User.main.CurWeekdayActivityCountingTime = m_fTimeStartCounting;
        SingleBehaviour<UINavigation>.main.Open("/pvp/pvp_detail");
    }
    void OnRangeClicked(GameObject ob)
    {
        User.main.CurWeekdayActivityID = m_strActivityid;
        SingleBehaviour<UINavigation>.main.Open("/pvp/pvp_rank");
    }

    NetWork.WeekdayActivityData GetWeekdayActivity(string strActivity)
    {
        return User.main.GetWeekdayActivityData(strActivity);
    }
    void OnJoinClicked(GameObject ob)
    {
        NetWork.WeekdayActivityData data = User.main.GetWeekdayActivityData(m_strActivityid);
        if (data != null)
        {
            // Joining goes ahead only while the stored state is 0; an unknown id or an ended
            // activity does nothing.
            if (data.m_nState == 0)
            {
                User.main.CurWeekdayActivityID = m_strActivityid;
                User.main.CurWeekdayActivityCountingTime = m_fTimeStartCounting;
                User.main.CurWeekdayActivityID = data.m_strActivityid;
                Single<CompetitionCtrl>.main.Start(data.m_strStartScene);
            }
        }
    }
    void UpdateProgress(int nSecondtoend)
    {
        // Worked example: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, formatted as "01",
        // "02", "05".
        int nHour = nSecondtoend / 3600;
        int nMinute = ((nSecondtoend % 3600) / 60);
        int nSecond = nSecondtoend - nHour * 3600 - nMinute * 60;
        float fpro = ((float)nSecondtoend / (float)m_nSecondTotal);
        // The bar grows as time runs out: with 3725 of 7450 seconds left, fpro is 0.5 and the
        // width is 213.
        int nprogresslength = (int)((1 - fpro) * m_nMaxprogresslength);
        string shour = (nHour < 10) ? "0" + nHour.ToString() : nHour.ToString();
        string sminute = (nMinute < 10) ? "0" + nMinute.ToString() : nMinute.ToString();
        string ssecond = (nSecond < 10) ? "0" + nSecond.ToString() : nSecond.ToString();
        progress_time.text = string.Format(DataSource.CDataMngr.GetString("Competition_Deadline"), shour, sminute, ssecond);
        progress_sprite.width = nprogresslength;
    }
    public void SetUI(string strActivityID, int nType, string strTitle, string strDesc, int nSecondtoend, int nSecondTotal, int nState)
    {
        m_strActivityid = strActivityID;
        // Any other type value keeps whatever icon the row already had.
        if (nType >= 0 && nType <= 3)
        {
            activityicon.GetComponent<TextureLoader>().Reload(strIconName[nType]);
        }

        if (activity_title != null)
        {
            activity_title.text = strTitle;
        }
        if (activity_desc != null)
        {
            activity_desc.text = strDesc;
        }

        if (nState == 0)
        {
            SetActivityState(true);

            int nHour = nSecondtoend / 3600;
            int nMinute = ((nSecondtoend % 3600) / 60);
            int nSecond = nSecondtoend - nHour * 3600 - nMinute * 60;

            float fpro = ((float)nSecondtoend / (float)nSecondTotal);
            // Here the width is proportional to the time remaining, and the hour, minute and
            // second values are formatted without zero padding.
            int nprogresslength = (int)(fpro * m_nMaxprogresslength);
            m_nSecondTotal = nSecondTotal;
            m_nSecondtoEnd = nSecondtoend;
            m_bStarttoCounting = true;
            // float.MinValue on User means no start time is stored, so counting begins now;
            // otherwise the earlier start time is reused.
            m_fTimeStartCounting = (User.main.CurWeekdayActivityCountingTime == float.MinValue) ? Time.time : User.main.CurWeekdayActivityCountingTime;

            progress_time.text = string.Format(DataSource.CDataMngr.GetString("Competition_Deadline"), nHour, nMinute, nSecond);
            progress_sprite.width = nprogresslength;

            NetWork.MyWeekdayData mydata = User.main.GetMyWeekdayData(m_strActivityid);

            // The join label depends on whether the player already has personal data for this
            // activity.
            if (mydata != null)
            {
                join_button.GetComponentInChildren<UILabel>().text = DataSource.CDataMngr.GetString("Competition_Button_2");
            }
            else
            {
                join_button.GetComponentInChildren<UILabel>().text = DataSource.CDataMngr.GetString("Competition_Button_1");
            }
        }
        else if (nState == 1)
        {
            SetActivityState(false);
            progress_time.text = DataSource.CDataMngr.GetString("Competition_End");
            progress_sprite.width = m_nMaxprogresslength;
        }
    }
}
