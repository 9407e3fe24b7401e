/*
 * Queues short pop-up announcements for completed activities, quests and achievements, and for
 * weekday competition messages, then plays them one at a time. Network messages, quest completion
 * events and achievement events each build a Message and append it to a list. Update polls that
 * list through CheckMsg. A pop-up slides in and out with the popObj TweenPosition. The cycle
 * depends on TweenFinished being called when each tween ends, because only it schedules the hide
 * and reopens the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MsgPop : MonoBehaviour 
{
    /// <summary>
    /// 公告类型
    /// </summary>
    private enum MessageType
    {
        MESSAGE_NONE = 0,
        MESSAGE_ACTIVITY = 1,   // 活动
        MESSAGE_QUEST,          // 任务
        MESSAGE_ACHIVEMENT,     // 成就
        MESSAGE_WEEKDAY_COMPETITION // 周赛
        
    }

    /// <summary>
    /// 公告消息
    /// </summary>
    private class Message
    {
        public MessageType m_type = MessageType.MESSAGE_NONE;
        public string m_strMsg = string.Empty;
        /// <summary>
        /// An empty title hides the title label and places the body label at y 60 in SetMsg;
        /// otherwise the body sits at y 35 under the title.
        /// </summary>
        public string m_strTitle = string.Empty;
    }

	public UILabel msgLabel;
    public UILabel msgTitleLabel;
    public UISprite typeIconSprite;
	public GameObject popObj;
    public float displayDuration = 2f;
    public float msgInterval = 0.7f;

    /// <summary>
    /// True from the moment a message is taken off the list until the hide tween finishes; while
    /// true, no other message is started.
    /// </summary>
    private bool m_bActive = false;
    private List<Message> m_listMsg = new List<Message> ();
    /// <summary>
    /// Starts true so the first queued message can show at once; it is cleared during a pop-up
    /// cycle and set again only in TweenFinished.
    /// </summary>
    private bool m_bPause = true;
    /// <summary>
    /// -1 means no hide is pending; otherwise it is the Time.time after which CheckMsg plays the
    /// tween in reverse.
    /// </summary>
    private float m_fShowEndTime = -1;
    /// <summary>
    /// Earliest time the next message may appear; the initial -1 lets the first check pass
    /// immediately.
    /// </summary>
    private float m_fPauseEndTime = -1;
    private Camera uiCamera = null;


    void Awake()
    {
        // Network messages are registered only when a user and its net object already exist at
        // Awake.
        if( User.main != null && User.main.net != null )
        {
            User.main.net.RegMessageCallback(RecvMsg );
        }

		popObj.SetActive (false);
    }


	// Use this for initialization
	void Start () 
    {
        QuestManager.OnQuestCompleted += OnQuestCompleted;
        AchieveMngr.OnAchievementCompleted += OnAchievementCompleted;

        SetCamera();
	}
	
	// Update is called once per frame
	void Update () 
    {
        // The camera lookup is repeated every frame while uiCamera is still null, so anchors get a
        // camera once one exists for this layer.
        if (uiCamera == null)
        {
            SetCamera();
        }

        CheckMsg();
	}

    void OnDestroy()
    {
        if (User.main != null)
        {
            User.main.net.UnRegMessageCallback(RecvMsg );
        }

        QuestManager.OnQuestCompleted -= OnQuestCompleted;
        AchieveMngr.OnAchievementCompleted -= OnAchievementCompleted;
    }
    /// <summary>
    /// Turns two network message types into pop-ups and ignores every other type. Activity messages
    /// quote args[1] inside the body text with no title. Weekday competition messages use args[2]
    /// as the title and args[3] as the body.
    /// </summary>
    void RecvMsg(int nMsgType, System.Collections.ArrayList args)
    {
        switch (nMsgType)
        {
            case 125:       // 活动完成
                // Index 1 is read, so fewer than two arguments drops the message; for example,
                // Count 1 produces no pop-up.
                if( args.Count < 2 )
                {
                    break;
                }
                string strActivityTitle = (string)args[1];

                Message msgActivity = new Message ();
                msgActivity.m_type = MessageType.MESSAGE_ACTIVITY;

                msgActivity.m_strMsg = "完成\"" + strActivityTitle + "\"";
                PushMsg(msgActivity);
                break;

            case 132:                 // 周赛
                if( args.Count < 4 )
                {
                    break;
                }

                string strWeekDay = (string)args[2];
                string strWeekDayMsg = (string)args[3];

                Message msg = new Message();
                msg.m_type = MessageType.MESSAGE_WEEKDAY_COMPETITION;
                msg.m_strTitle = strWeekDay;
                msg.m_strMsg = strWeekDayMsg;
                PushMsg(msg);
                break;

            default:
                break;
        }
    }

    #region 任务完成公告

    /// <summary>
    /// Skipped completions and non-zero results produce no pop-up; the body is the quest's
    /// localized text, with no title.
    /// </summary>
    void OnQuestCompleted( int nRet, string strQuestID, int nParam, bool bIsSkip )
    {
        if( bIsSkip )
        {
            return;
        }

        if( nRet == 0 )
        {
            DataSource.QuestData data = DataSource.CDataMngr.GetQuestData (strQuestID);
            if( data != null )
            {
                Message msg = new Message();
                msg.m_type = MessageType.MESSAGE_QUEST;
                msg.m_strMsg = DataSource.CDataMngr.GetString(data.m_strTextIndex);
                PushMsg(msg);
            }
        }
    }
    #endregion

    #region 成就完成公告

    /// <summary>
    /// Only the completed-but-reward-not-claimed state announces an achievement; title and
    /// description come from localized strings.
    /// </summary>
    void OnAchievementCompleted( string strID, DataSource.AchievementState state )
    {
        if (state == DataSource.AchievementState.E_STATE_COMPLETE_NOT_GAIN_REWARD)
        {
            DataSource.AchievementData data = DataSource.CDataMngr.GetAchievementByID(strID);
            if( data != null )
            {
                Message msg = new Message();
                msg.m_type = MessageType.MESSAGE_ACHIVEMENT;
                msg.m_strMsg = DataSource.CDataMngr.GetString(data.m_strDescIndex);
                msg.m_strTitle = DataSource.CDataMngr.GetString(data.m_strTitleIndex);
                PushMsg(msg);
            }
        }
    }

    #endregion

    /// <summary>
    /// Polls in two phases. While a pop-up is active, it only waits for the display time to pass
    /// and then starts the hide tween. Otherwise it shows a queued message once the pause interval
    /// has elapsed.
    /// </summary>
    void CheckMsg()
    {
		if (m_bActive) {
        if (m_fShowEndTime != -1 && Time.time > m_fShowEndTime) {
            popObj.GetComponent<TweenPosition> ().PlayReverse ();
            
            // Resetting to -1 right away stops PlayReverse from being restarted every frame while
            // the hide tween runs.
            m_fShowEndTime = -1;
        } 
        } else {
			int num = m_listMsg.Count;
			float time = Time.time;
            if (num > 0 && m_bPause && time > m_fPauseEndTime) {
				popObj.SetActive (true);
                popObj.GetComponent<TweenPosition> ().PlayForward ();
                // Takes the last element, so messages show newest first; with a quest and then an
                // achievement queued, the achievement pops up first.
                Message msg = m_listMsg [num - 1];
                SetMsg (msg);
                m_listMsg.RemoveAt (num - 1);

                m_bActive = true;
                m_bPause = false;
            }
        }
    }

    void PushMsg( Message msg )
    {
        m_listMsg.Add( msg );
    }

	/// <summary>
	/// Unknown types leave the previous sprite name on the icon.
	/// </summary>
	void SetMsg( Message msg )
	{
        switch (msg.m_type)
        {
            
            case MessageType.MESSAGE_ACTIVITY:
                typeIconSprite.spriteName = "activity";
                break;

            case MessageType.MESSAGE_QUEST:
                typeIconSprite.spriteName = "quest";
                break;

            case MessageType.MESSAGE_ACHIVEMENT:
                typeIconSprite.spriteName = "achievement";
                break;

            case MessageType.MESSAGE_WEEKDAY_COMPETITION:
                typeIconSprite.spriteName = "weekdaycompetition";
                break;

            default:
                break;
        }

        // Title
        if (msg.m_strTitle != string.Empty)
        {
            msgTitleLabel.gameObject.SetActive(true);
            msgTitleLabel.text = msg.m_strTitle;

            msgLabel.transform.localPosition = new Vector3(msgLabel.transform.localPosition.x, 35, msgLabel.transform.localPosition.z);
        }
        else
        {
            msgTitleLabel.gameObject.SetActive(false);
            msgLabel.transform.localPosition = new Vector3(msgLabel.transform.localPosition.x, 60, msgLabel.transform.localPosition.z);
        }

        // Message
        if (msg.m_strMsg != string.Empty)
        {
            msgLabel.gameObject.SetActive(true);
            msgLabel.text = msg.m_strMsg;
        }
        else
        {
            msgLabel.gameObject.SetActive(false);
        }
	}

	/// <summary>
	/// After the slide-in it sets when the pop-up hides, and after the slide-out it hides popObj
	/// and allows the next message. With displayDuration 2, a slide-in ending at t=10 starts hiding
	/// just after t=12. With msgInterval 0.7, a slide-out ending at t=13 lets the next message
	/// appear after t=13.7.
	/// </summary>
	public void TweenFinished()
	{
		TweenPosition tp = popObj.GetComponent<TweenPosition> ();
        if (tp.direction == AnimationOrTween.Direction.Forward)
        {
            m_fShowEndTime = Time.time + displayDuration;
        }
        else if (tp.direction == AnimationOrTween.Direction.Reverse)
        {
            m_bPause = true;
            m_bActive = false;
            m_fPauseEndTime = Time.time + msgInterval;

			popObj.SetActive(false);
        }
	}

    /// <summary>
    /// Finds the camera drawing this object's layer, hands it to every child UIAnchor and
    /// UIStretch, and enables them so they lay out against that camera.
    /// </summary>
    void SetCamera()
    {
        uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);

        // Make sure the parent anchor and stretch works fine
        UIAnchor[] anchors = gameObject.GetComponentsInChildren<UIAnchor>();
        UIStretch[] stretches = gameObject.GetComponentsInChildren<UIStretch>();

        foreach (UIAnchor anchor in anchors)
        {
            anchor.uiCamera = uiCamera;
            anchor.enabled = true;
        }

        foreach (UIStretch stretch in stretches)
        {
            stretch.uiCamera = uiCamera;
            stretch.enabled = true;
        }
    }
}
