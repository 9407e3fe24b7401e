/*
 * Logon-award popup: a rotating arrow points at the current day, and each entry in arrAward shows
 * one day through its LogonAwardUnit. LoadAward reads User.main.LogonAwardDay, sets up the arrow
 * tween and fills every unit. RecvMsg reruns LoadAward on a successful load reply. On a successful
 * claim reply, it adds the item to the inventory and plays the claimed day's flag slide. The claim
 * button's collider is off while the arrow tween runs and ArrowTweenFinished turns it back on;
 * m_bApplied blocks further claim requests once a claim succeeds.
 */
using UnityEngine;
using System.Collections;

public class LogonAwardView : MonoBehaviour 
{
    public GameObject[] arrAward;
    public GameObject ArrowObj;
    public GameObject  ApplyBTObj;
    private bool m_bApplied;
    private int m_nGainDay = 1;
    /// <summary>
    /// This is the number of degrees the arrow turns per day, so day d sits at -51.4 × (d - 1).
    /// </summary>
    private const float ANGEL = 51.4f;


    void Awake()
    {
        // The callback is registered here and removed in OnDestroy, so replies stop reaching this
        // view once it is gone.
        User.main.net.RegMessageCallback(RecvMsg);
    }

    void Start()
    {
        LoadAward(); 
    }

	void Update () 
    {

    }

    void OnDestroy()
    {
        if (null != User.main)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }
    }

    void LoadAward()
    {
        // Example: LogonAwardDay 3 gives nGainDay 2, so the arrow starts at -51.4 (day 2) and,
        // after a 1 s delay, tweens over 0.8 s to -102.8 (day 3). A day of 1 or lower skips the
        // tween and places the arrow directly.
        int nGainDay = User.main.LogonAwardDay - 1;
        if (nGainDay <= 0)
        {
            nGainDay = 0;
            ArrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, -ANGEL* (User.main.LogonAwardDay - 1));
        }
        else
        {
            BoxCollider collider= ApplyBTObj.GetComponent<BoxCollider>();
            if (null != collider)
            {
                collider.enabled = false;
            }
            ArrowObj.transform.localRotation = Quaternion.Euler(0f, 0f, -ANGEL * (nGainDay - 1));
            TweenRotation rotation = ArrowObj.GetComponent<TweenRotation>();
            if (null != rotation)
            {
                rotation.delay = 1;
                rotation.duration = 0.8f;
                rotation.from = new Vector3(0f, 0f, -ANGEL * (nGainDay - 1));
                rotation.to = new Vector3(0f, 0f, -ANGEL * (User.main.LogonAwardDay - 1));
                rotation.PlayForward();
            }            
        }
        m_nGainDay = User.main.LogonAwardDay;
        for (int i = 0; i < arrAward.Length; i++)
        {
            // Only days strictly before the current day show the gained flag. With day 3, days 1
            // and 2 are flagged and day 3 gets the highlight in SetAward.
            if(i + 1 < m_nGainDay)
            {
                arrAward[i].GetComponentInChildren<LogonAwardUnit>().SetAward(i + 1, true, m_nGainDay);
            }
            else
            {
                arrAward[i].GetComponentInChildren<LogonAwardUnit>().SetAward(i + 1, false, m_nGainDay);
            }
        }
    }

    public void OnApplyClick()
    {
        if (!m_bApplied)
        {
            User.main.ApplyLogonAward();
        }
    }


    public void ArrowTweenFinished()
    {
        BoxCollider collider = ApplyBTObj.GetComponent<BoxCollider>();
        if (null != collider)
        {
            collider.enabled = true;
        }
    }


    public void ApplyTweenFinished()
    {

    }

    void PlayApplyBTAni()
    {
        ApplyBTObj.SetActive(true);
        TweenScale tweenScale = ApplyBTObj.GetComponent<TweenScale>();
        if (null != tweenScale)
        {
            tweenScale.duration = 0.3f;
            tweenScale.PlayForward();
        }
    }

    void RecvMsg(int nMsgType, ArrayList args)
    {
        switch (nMsgType)
        { 
            case  (int)NetMsg.MsgType.GS2C_LOAD_LOGON_AWARD_RETURN:
                if (args.Count < 2)
                {
				    break;
                }
                int nRst = (int)args[0];
                if (nRst != (int)NetMsg.MsgRst.MsgRst_OK)
                {
                    // A failed load opens the ".." route on UINavigation.
                    UINavigation.main.Open("..");
                }
                else
                {
                   m_nGainDay = (int)args[1];
                   LoadAward();
                }
                break;
            case (int)NetMsg.MsgType.GS2C_APPLY_LOGON_AWARD_RETURN:
                // The claim reply carries the result code, the claimed day (a 1-based index into
                // arrAward), the item id and the item count.
                if (args.Count < 4)
                {
                    break;
                }
                int nRetCode = (int)args[0];
                if (nRetCode == (int)NetMsg.MsgRst.MsgRst_OK)
                {
                    m_bApplied = true;
                    User.main.itemMngr.Add(new DataSource.Items.ItemPair[] { new DataSource.Items.ItemPair((string)args[2], (int)args[3]) });
                    
                    arrAward[(int)args[1] - 1].GetComponentInChildren<LogonAwardUnit>().SetGainedDay();
                }
			    break;
            default:
                break;
        }
    }
}
