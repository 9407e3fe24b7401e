/*
 * Shows one competition's detail page for the activity id held in User.main.CurWeekdayActivityID.
 * Start reads that activity once and fills every section: icon, title and description, a countdown
 * with a time bar, the player's rank, three score thresholds with their rewards and a marker
 * placed along a piecewise scale, three rank brackets with rewards, and the join button text.
 * While the activity is in state 0, Update recomputes the remaining time each frame from the
 * shared counting time. When it reaches zero, Update marks the shared activity data as state 1 and
 * hides the join button and bar. The buttons either open the ranking page or start the competition
 * scene.
 */
using UnityEngine;
using System.Collections;
using System;
using NetWork;
using DataSource;
using NetMsg;

public class competitiondetail_ui : MonoBehaviour {
    public GameObject up_left_icon;//左上角图片
    public UILabel up_label_title;//标题
    public UILabel up_label_desc;//简介
    public UILabel up_label_progress;//进度文本
    public UISprite up_sprite_progress;//进度条
    public UILabel  rank_label;//" 当前' 你的排名是 "12" "

    public UISprite mid_sprite_icon;//达到成就可以获得
    public UILabel mid_label_reward_condition1;//奖励条件1
    public UILabel mid_label_reward_condition2;//奖励条件2
    public UILabel mid_label_reward_condition3;//奖励条件3
    public UILabel mid_label_reward1;//奖励'x5000个稻草'
    public UILabel mid_label_reward2;//奖励'x5000个稻草'
    public UILabel mid_label_reward3;//奖励'x5000个稻草'
    public GameObject mid_sprite_reward1;//奖励icon1
    public GameObject mid_sprite_reward2;//奖励icon2
    public GameObject mid_sprite_reward3;//奖励icon3
    /// <summary>
    /// Start moves this marker along x to show the player's value against the three conditions.
    /// </summary>
    public UISprite mid_sprite_mypos;//进度，当前越高超过达到成就样子
    public GameObject progress_bar;//整个进度条

    public UILabel dwn_label_rank_condition1;//奖励条件1
    public UILabel dwn_label_rank_condition2;//奖励条件2
    public UILabel dwn_label_rank_condition3;//奖励条件3
    public GameObject dwn_sprite_rank_reward1;//奖励icon1
    public GameObject dwn_sprite_rank_reward2;//奖励icon2
    public GameObject dwn_sprite_rank_reward3;//奖励icon3
    public UILabel dwn_label_rank_reward1;//奖励'x5000个稻草'
    public UILabel dwn_label_rank_reward2;//奖励'x5000个稻草'
    public UILabel dwn_label_rank_reward3;//奖励'x5000个稻草'

    public GameObject join_button;//参加比赛
    public GameObject range_button;//查看排行


    /// <summary>
    /// Left end of the first threshold segment. It has no initializer, so it is 0, and values from
    /// 0 up to the first condition map onto x 0 to 176.
    /// </summary>
    float m_f1stS;  // 第一条件起始位置x
    float m_f1stE= 176;  // 第一条件结束位置x
    float m_f2ndS = 176;  // 第二条件起始位置x
    float m_f2ndE = 356;  // 第二条件结束位置x
    float m_f3rdS = 356;  // 第三条件起始位置x
    float m_f3rdE = 535;  // 第三条件结束位置x
    /// <summary>
    /// Width bounds for progress_reward_bar: 8 when there is no player record, 538 once the third
    /// condition is exceeded.
    /// </summary>
    float m_fmin_pos = 8;  // 彩票进度条长度
    float m_fmax_pos = 538;  // 彩票进度条长度
    public UISprite progress_reward_bar;

    /// <summary>
    /// Seconds left as of the shared counting time, and the full duration, both copied from the
    /// activity in Start. Update and UpdateProgress compute from these.
    /// </summary>
    int m_nSecondtoEnd;
    int m_nSecondTotal;
    /// <summary>
    /// Width of up_sprite_progress when the whole duration has elapsed or the activity is over.
    /// </summary>
    int m_nMaxprogresslength = 426;//btg最大的长度

    float m_fMaxPos_x=523;//进度条在最大值的位置，结束活动的时候需要移动到样子

    /// <summary>
    /// Set in Start and cleared by Update once the countdown hits zero.
    /// </summary>
    bool m_bStartTimer;
    string m_strActivityID;

    /// <summary>
    /// These three arrays are indexed by activity type 0 to 3, and Start checks that range before
    /// every lookup into them.
    /// </summary>
    string[] m_strIconName={"icon/jingjijuli.png","icon/jingjijinbi.png","icon/jingjijifen.png","icon/jingjidaoju.png" };
    string[] m_strMidIconName={ "juliicon", "jinbiicon", "jifenicon", "daojuicon"  };
    string[] m_strStringIndex={ "Competition_Mi", "Competition_Ge", "Competition_Fen", "Competition_Ge" };

    //初始化数据
    void Start()
    {
        // Captured once here. OnRangeClicked writes it back to the shared field before opening the
        // ranking page.
        m_strActivityID = User.main.CurWeekdayActivityID;
        WeekdayActivityData oData = User.main.GetWeekdayActivityData(m_strActivityID);
        if (oData != null)
        {
            //界面元素消息响应
            if ((bool)range_button)
            {
                UIEventListener.Get(range_button).onClick = OnRangeClicked;
            }
            if ((bool)join_button)
            {
                UIEventListener.Get(join_button).onClick = OnJoinClicked;
            }

            int nActType = oData.m_nActtype;

            // 大图标
            if (up_left_icon != null && nActType >= 0 && nActType <= 3)
            {
                up_left_icon.GetComponent<TextureLoader>().Reload(m_strIconName[nActType]);
            }
            // 标题
            if (up_label_title != null)
            {
                up_label_title.text = oData.m_strTitle;
            }
            // 内容简介
            if (up_label_desc != null)
            {
                up_label_desc.text = oData.m_strDesc;
            }
            m_nSecondtoEnd = oData.m_nSecondtoend;
            m_nSecondTotal = oData.m_nSecondTotal;
            // m_nSecondtoend counts from the moment stored in CurWeekdayActivityCountingTime, so
            // the game time elapsed since then is subtracted. With 600 seconds left at that moment
            // and 45 seconds elapsed, 555 remain.
            float time = Time.time - User.main.CurWeekdayActivityCountingTime;
            int nSecondtoend = (int)(oData.m_nSecondtoend-time);
            // 进度条
            UpdateProgress(nSecondtoend, oData.m_nState);
            // 是否需要开启计时
            if (oData.m_nState == 0)
            {
                m_bStartTimer = true;
            }
            else
            {
                m_bStartTimer = false;
            }

            // 我的排名
            MyWeekdayData oMydata = User.main.GetMyWeekdayData(oData.m_strActivityid);
            // A missing record is treated as rank -1, which fails the nRank > 0 test and shows the
            // no-rank text.
            int nRank = (oMydata==null)?-1:oMydata.m_nRank;
            if (rank_label != null && nRank > 0)
            {
                rank_label.text = string.Format(CDataMngr.GetString("Competition_Rank"), nRank);
            }
            else
            {
                rank_label.text = string.Format(CDataMngr.GetString("Competition_Rank"), 
                    CDataMngr.GetString("Competition_NoRank"));
            }

            // mid图标
            if ( mid_sprite_icon != null && nActType >= 0 && nActType <= 3 )
            {
                mid_sprite_icon.spriteName = m_strMidIconName[nActType];
            }
            // 奖励act1
            if ( mid_sprite_reward1 != null && mid_label_reward1 != null)
            {
                // ParseRewardIcon returns null for an unknown item; in that case the icon and
                // label keep their prefab contents.
                ArrayList aReward1 = ParseRewardIcon(oData.m_strReward1);
                if (aReward1 != null )
                {
                    mid_sprite_reward1.GetComponent<TextureLoader>().Reload((string)aReward1[0]);
                    mid_label_reward1.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward1[1]);
                }
            }
            // 奖励act2
            if (mid_sprite_reward2 != null && mid_label_reward2 != null)
            {
                ArrayList aReward2 = ParseRewardIcon(oData.m_strReward2);
                if (aReward2 != null)
                {
                    mid_sprite_reward2.GetComponent<TextureLoader>().Reload((string)aReward2[0]);
                    mid_label_reward2.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward2[1]);
                }
            }
            // 奖励act3
            if (mid_sprite_reward3 != null && mid_label_reward3 != null)
            {
                ArrayList aReward3 = ParseRewardIcon(oData.m_strReward3);
                if (aReward3 != null)
                {
                    mid_sprite_reward3.GetComponent<TextureLoader>().Reload((string)aReward3[0]);
                    mid_label_reward3.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward3[1]);
                }
            }

            // 条文1
            if (mid_label_reward_condition1 != null && nActType >= 0 && nActType <= 3)
            {
                // Each condition label is the threshold number followed by the unit text for this
                // activity type.
                mid_label_reward_condition1.text = string.Format(oData.m_nCondition1.ToString() + CDataMngr.GetString(m_strStringIndex[nActType]));
            }
            // 条文2
            if (mid_label_reward_condition2 != null && nActType >= 0 && nActType <= 3)
            {
                mid_label_reward_condition2.text = string.Format(oData.m_nCondition2.ToString() + CDataMngr.GetString(m_strStringIndex[nActType]));
            }
            // 条文3
            if (mid_label_reward_condition3 != null && nActType >= 0 && nActType <= 3)
            {
                mid_label_reward_condition3.text = string.Format(oData.m_nCondition3.ToString()  + CDataMngr.GetString(m_strStringIndex[nActType]));
            }
            // mypos
            if (mid_sprite_mypos != null)
            {
                if (oMydata != null)
                {
                    // The player's value is located in one of three threshold segments and mapped
                    // linearly onto that segment's x range. The reward bar width then scales with
                    // the marker's share of 535. For example, with condition1 = 100 and value 50:
                    // p = 0.5, pos = 0 + 176 * 0.5 = 88, p1 = 88 / 535 ≈ 0.164, width = 530 *
                    // 0.164 + 8 ≈ 95.
                    float fvalue = oMydata.m_nValue;

                    if( fvalue < oData.m_nCondition1 )
                    {
                        float from = 0.0f;
                        float to = oData.m_nCondition1;
                        float p = (fvalue - from) / (to - from);
                        float pos = m_f1stS + (m_f1stE - m_f1stS) * p;
                        Vector3 newvec = new Vector3(pos, 0, 0);
                        mid_sprite_mypos.transform.localPosition = newvec;
                        //彩票长度
                        float p1 = pos / m_f3rdE;
                        float lotteryBarLen = ((m_fmax_pos - m_fmin_pos) * p1 + m_fmin_pos);
                        progress_reward_bar.width = (int)lotteryBarLen;
                    }
                    else if( fvalue >= oData.m_nCondition1 && fvalue <= oData.m_nCondition2 )
                    {
                        float from = oData.m_nCondition1;
                        float to = oData.m_nCondition2;
                        float p = (fvalue - from) / (to - from);
                        float pos = m_f2ndS + (m_f2ndE - m_f2ndS) * p;
                        Vector3 newvec = new Vector3(pos, 0, 0);
                        mid_sprite_mypos.transform.localPosition = newvec;
                        //彩票长度
                        float p1 = pos / m_f3rdE;
                        float lotteryBarLen = ((m_fmax_pos - m_fmin_pos) * p1 + m_fmin_pos);
                        progress_reward_bar.width = (int)lotteryBarLen;
                    }
                    else if( fvalue > oData.m_nCondition2 && fvalue <= oData.m_nCondition3 )
                    {
                        float from = oData.m_nCondition2;
                        float to = oData.m_nCondition3;
                        float p = (fvalue - from) / (to - from);
                        float pos = m_f3rdS + (m_f3rdE - m_f3rdS) * p;
                        Vector3 newvec = new Vector3(pos, 0, 0);
                        mid_sprite_mypos.transform.localPosition = newvec;
                        //彩票长度
                        float p1 = pos / m_f3rdE;
                        float lotteryBarLen = ((m_fmax_pos - m_fmin_pos) * p1 + m_fmin_pos);
                        progress_reward_bar.width = (int)lotteryBarLen;
                    }
                    else
                    {
                        Vector3 newvec = new Vector3(m_f3rdE, 0, 0);
                        mid_sprite_mypos.transform.localPosition = newvec;
                        progress_reward_bar.width = (int)m_fmax_pos;
                    }

                }
                else
                {
                    // With no player record, the marker sits at the origin and the bar at its
                    // minimum width.
                    Vector3 newvec = new Vector3(0, 0, 0);
                    mid_sprite_mypos.transform.localPosition = newvec;
                    progress_reward_bar.width = (int)m_fmin_pos;
                }
            }
            // 排名条件1
            if ( dwn_label_rank_condition1 != null)
            {
                // Rank brackets run contiguously: from 1 to the first limit, then from one past
                // each limit up to the next. With limits 3 and 10, the first two brackets read 1
                // to 3 and 4 to 10.
                dwn_label_rank_condition1.text = string.Format(CDataMngr.GetString("Competition_RankReward_rank"), 1, oData.m_nRangecondition1);
            }
            // 排名条件2
            if ( dwn_label_rank_condition2 != null)
            {
                dwn_label_rank_condition2.text = string.Format(CDataMngr.GetString("Competition_RankReward_rank"), oData.m_nRangecondition1+1, oData.m_nRangecondition2);
            }
            // 排名条件3
            if ( dwn_label_rank_condition3 != null)
            {
                dwn_label_rank_condition3.text = string.Format(CDataMngr.GetString("Competition_RankReward_rank"), oData.m_nRangecondition2+1, oData.m_nRangecondition3);
            }
            // 奖励rank1
            if ( dwn_sprite_rank_reward1 != null && dwn_label_rank_reward1 != null)
            {
                ArrayList aReward1 = ParseRewardIcon(oData.m_strRangereward1);
                if (aReward1 != null)
                {
                    dwn_sprite_rank_reward1.GetComponent<TextureLoader>().Reload((string)aReward1[0]);
                    dwn_label_rank_reward1.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward1[1]);
                }
            }
            // 奖励rank2
            if (dwn_sprite_rank_reward2 != null && dwn_label_rank_reward2 != null)
            {
                ArrayList aReward2 = ParseRewardIcon(oData.m_strRangereward2);
                if (aReward2 != null)
                {
                    dwn_sprite_rank_reward2.GetComponent<TextureLoader>().Reload((string)aReward2[0]);
                    dwn_label_rank_reward2.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward2[1]);
                }
            }
            // 奖励rank3
            if (dwn_sprite_rank_reward3 != null && dwn_label_rank_reward3 != null)
            {
                ArrayList aReward3 = ParseRewardIcon(oData.m_strRangereward3);
                if (aReward3 != null)
                {
                    dwn_sprite_rank_reward3.GetComponent<TextureLoader>().Reload((string)aReward3[0]);
                    dwn_label_rank_reward3.text = string.Format(CDataMngr.GetString("Competition_Reward"), (string)aReward3[1]);
                }
            }
            // 参加比赛按钮文字
            if ( oMydata != null )
            {
                join_button.GetComponentInChildren<UILabel>().text = CDataMngr.GetString("Competition_Button_2");
            }
            else 
            {
                join_button.GetComponentInChildren<UILabel>().text = CDataMngr.GetString("Competition_Button_1");
            }
        }
        else
        {
            Debug.Log("no weekday data id=" + m_strActivityID);
        }
    }


    //set join button activestate
    void SetActivityState(bool bShow)
    {
        join_button.SetActive(bShow);
        progress_bar.SetActive(bShow);
    }
    void Update()
    {
        // Runs only while the activity is in state 0. Once the time is up, it sets the shared
        // activity to state 1, so later reads of that data see it as ended, and then stops itself.
        if ( m_bStartTimer )
        {
            float time = Time.time - User.main.CurWeekdayActivityCountingTime;
            int nSecondtoend = (int)(m_nSecondtoEnd-time);
            int nState = 0;
            // The frame that reaches zero does not call UpdateProgress; the end state is applied
            // through SetActivityState alone.
            if (nSecondtoend <= 0)
            {
                nState = 1;
                WeekdayActivityData oData = User.main.GetWeekdayActivityData(m_strActivityID);
                if (oData != null)
                {
                    oData.m_nState = 1;
                }
                Debug.Log("set false 1");
                SetActivityState(false);
                m_bStartTimer = false;
            }
            else
            {
                UpdateProgress(nSecondtoend, nState);
            }
        }
    }

    // 更新进度条
    void UpdateProgress(int nSecondtoend, int nState)
    {
        if (nState == 0)
        {
            // Splits the seconds into zero-padded parts. For example, 3725 gives hour 1, min 2,
            // sec 5, shown as 01, 02, 05.
            int hour = (nSecondtoend / 60) / 60;
            int min = (nSecondtoend - (hour * 60 * 60)) / 60;
            int sec = nSecondtoend - (hour * 60 * 60) - (min * 60);
            // 增加的进度条长度，从左到右
            float f1 = (float)(nSecondtoend);
            float f2 = (float)(m_nSecondTotal);
            float f3 = f1 / f2;
            // The bar grows as time passes: with 1800 of 3600 seconds left, it is (1 - 0.5) * 426
            // = 213 wide.
            int progress = (int)((1.0f - f3) * m_nMaxprogresslength);
            
            string shour = (hour < 10) ? "0" + hour.ToString() : hour.ToString();
            string smin = (min < 10) ? "0" + min.ToString() : min.ToString();
            string ssec = (sec < 10) ? "0" + sec.ToString() : sec.ToString();

            //活动倒计时简介
            up_label_progress.text = string.Format(CDataMngr.GetString("Competition_Deadline"),
                shour, smin, ssec);
            up_sprite_progress.width = progress;
            // Re-shows the join button and bar on every running refresh, reversing any earlier
            // hide.
            SetActivityState(true);
        }
        else
        {
            SetActivityState(false);
            //活动倒计时简介
            up_label_progress.text = CDataMngr.GetString("Competition_End");
            // Ended activities show the full-length bar.
            up_sprite_progress.width = m_nMaxprogresslength;
        }

    }

    // 解析奖励物品的表现数据
    ArrayList ParseRewardIcon(string strRewardValue)
    {
        // Expects text with at least three fields separated by commas or parentheses. Parentheses
        // become commas, so "a(b,c)" splits into a, b, c and an empty tail, giving item id b and
        // amount c. Returns [icon id, amount text], or null when the item id is not found.
        ArrayList aReward = new ArrayList();
        // 解析
        string strRealValue = strRewardValue;
        strRealValue = strRealValue.Replace("(", ",");
        strRealValue = strRealValue.Replace(")", ",");
        string[] parameter = strRealValue.Split(new char[] { ',' });
        string sItemPid = parameter[1];
        string sValue = parameter[2];

        // get item data
        ItemData data = DataSource.CDataMngr.GetItemData(sItemPid);
        if (data != null)
        {
            aReward.Add(data.iconID);
            aReward.Add(sValue);
            return aReward;
        }
        else
        {
            Debug.LogWarning("competition detail ui : not found item !! pid = " + sItemPid);
            return null;
        }
    }

    //点击事件
    void OnRangeClicked(GameObject ob)
    {
        Debug.Log("range click");

        // Stores this page's activity id in the shared field before navigating.
        User.main.CurWeekdayActivityID = m_strActivityID;
        //跳转到排行界面
        SingleBehaviour<UINavigation>.main.Open("/pvp/pvp_detail/pvp_rank");
    }
    void OnJoinClicked(GameObject ob)
    {
        Debug.Log("join click");
        // Looks up the activity by the shared id rather than m_strActivityID. Only an existing
        // activity in state 0 can start.
        WeekdayActivityData oData = User.main.GetWeekdayActivityData(User.main.CurWeekdayActivityID);

        if (oData == null)
            return;
        if (oData.m_nState != 0)
            return;

        User.main.CurWeekdayActivityID = oData.m_strActivityid;

        Single<CompetitionCtrl>.main.Start(oData.m_strStartScene);
    }

}
