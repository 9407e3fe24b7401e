/*
 * Revive dialog shown after the player dies. Start registers for network replies, works out a
 * description text, shows the revive cost and its icon, and follows StateGameFailed's static clock
 * for the countdown label. OnClick tries to revive; when that fails it pauses the clock and opens
 * the package purchase through ChargeMngr, and both of its callbacks restart the clock, with OK
 * also retrying the revive. In competition mode CalculateResult logs in and submits a value for
 * the current weekday activity, keeping that value so RecvMsg can turn the server's reply into a
 * remaining gap. Outside competitions the text is computed locally from the best score.
 */
using System;
using System.Collections.Generic;
using DataSource.Items;
using UnityEngine;
using Random = UnityEngine.Random;

public class DeadView : MonoBehaviour
{
    /// <summary>
    /// Seconds the dialog waits, also used to reset timeEnd after the purchase flow.
    /// </summary>
    public const float DeadDialogShowTime = 10.00f;

    public UILabel leftTimeLabel;
    public UILabel costValueLabel;
    public UILabel DescLabel;
    public UITexture costIconTex;

    private float timeEnd;
    private bool m_bCountdown;
    /// <summary>
    /// Values submitted to the weekday competition, kept so that RecvMsg can subtract them from the
    /// server's reply.
    /// </summary>
    private int m_nSubmitGoldCount;
    private int m_nSubmitRunDistance;
    private int m_nSubmitFinalScore;
    void Start()
    {
        // Registered before CalculateResult, which may send the submission that RecvMsg handles
        // the reply to.
        User.main.net.RegMessageCallback(RecvMsg);
        CalculateResult();
        timeEnd = Time.time + DeadDialogShowTime;
        var currentRisingConsume = GameLogic.GetCurrentRisingConsume();
        costValueLabel.text = currentRisingConsume.count.ToString();

        // The revive cost count is always shown, but the icon is loaded only when item data exists
        // for the cost pid.
        DataSource.ItemData itemData = DataSource.CDataMngr.GetItemData(currentRisingConsume.pid);
        if (itemData != null)
        {
            ((Component) costIconTex).GetComponent<TextureLoader>().Reload(itemData.iconID);
        }

        m_bCountdown = true;
        UpdateClockText();
        // The label follows the static OnClock event, so it has to be unsubscribed in OnDestroy.
        StateGameFailed.OnClock += UpdateClockText;
    }

    private void OnDestroy()
    {
        // Both subscriptions are removed so the static event and the net callbacks stop reaching
        // this destroyed view; User.main is checked for null first.
        StateGameFailed.OnClock -= UpdateClockText;
        if (User.main != null)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }
    }

    private void UpdateClockText()
    {
        leftTimeLabel.text = StateGameFailed.clock.ToString();
    }

    public void OnClick()
    {
        // A false result counts as a failed revive: the clock is paused while the package purchase
        // is offered.
        bool bResult = Game.ctrl.GameRising();
        if (bResult == false)
        {
            StateGameFailed.PauseClock();
            m_bCountdown = false;
            ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_PACKAGE, OnOKClick, OnCancelClick);
        }
    }

    public void OnScreenClick()
    {
        timeEnd--;
        StateGameFailed.Pick();
    }

    void OnOKClick()
    {
        timeEnd = Time.time + DeadDialogShowTime;
        StateGameFailed.ResetWaitTime();
        StateGameFailed.ResumeClock();
        m_bCountdown = true;
        // After a purchase the revive is retried, and if it fails again the purchase flow opens
        // again.
        OnClick();
    }

    void OnCancelClick()
    {
        timeEnd = Time.time + DeadDialogShowTime;
        StateGameFailed.ResetWaitTime();
        StateGameFailed.ResumeClock();
        m_bCountdown = true;
    }

    void CalculateResult()
    {
        // Competition mode sends a result to the server after logging in, while normal mode only
        // builds a text locally.
        if (Single<CompetitionCtrl>.main.isCompetition)
        {
            AutoLogin login = gameObject.AddComponent<AutoLogin>();
            if (login != null)
            {
                login.Login((bool bLogin) =>
                {
                    if (bLogin)
                    {
                        // A loading indicator tied to the reply message type is started before the
                        // value is submitted.
                        UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.NetMsgLoading, NetMsg.MsgType.GS2C_WEEKDAY_LOAD_UP_ONE_VALUE);

                        int nCurrentCompetitionType = User.main.GetCurrentWeekdayActivityType();
                        int nCompetitionValue = 0;
                        switch (nCurrentCompetitionType)
                        {
                            case 1:
                                //获取当前大厅金币比值（大厅金币*saveratio）
                                float ratio = User.main.snapshot.Get(DataSource.EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT);
                                // Example: 500 gold in the run bag with a ratio of 0.2 submits
                                // 100; the cast truncates toward zero.
                                nCompetitionValue = (int)(SingleBehaviour<Game>.main.sceneItemBag.Count("Money_Gold") * ratio);
                                m_nSubmitGoldCount = nCompetitionValue;
                                User.main.NotifyWeekdayCompetition(nCurrentCompetitionType, nCompetitionValue);
                                break;
                            case 0:
                                nCompetitionValue = (int)SingleBehaviour<GameScore>.main.runDistance;
                                m_nSubmitRunDistance = nCompetitionValue;
                                User.main.NotifyWeekdayCompetition(nCurrentCompetitionType, nCompetitionValue);
                                break;
                            case 2:
                                nCompetitionValue = SingleBehaviour<GameScore>.main.scoreFinal;
                                m_nSubmitFinalScore = nCompetitionValue;
                                User.main.NotifyWeekdayCompetition(nCurrentCompetitionType, nCompetitionValue);
                                break;
                            case 3:
                                //获取大厅非金币剩余所有物品总数
                                List<ItemPair> itemList = SingleBehaviour<Game>.main.sceneItemBag.Filter(itemPair =>
                                {
                                    if (itemPair.pid == "Money_Gold")
                                        return false;
                                    return true;
                                });

                                foreach (var itemPair in itemList)
                                {
                                    nCompetitionValue += itemPair.count;
                                }
                                User.main.NotifyWeekdayCompetition(nCurrentCompetitionType, nCompetitionValue);
                                break;
                            default:
                                break;
                        }
                    }
                });
            }
        }
        else
        {
            int nBestScore = User.main.info.BestScore;
            int nBestThreshold = (int)User.main.snapshot.Get(DataSource.EffectType.RUNTIME_ROLE_LEVEL) +
                User.main.info.level;
            // Integer math, for example a best score of 1000 with threshold 3 + 7 = 10 and a
            // current score of 40 gives 1000 / 10 - 40 = 60.
            int nResultScore = nBestScore/nBestThreshold - SingleBehaviour<GameScore>.main.score;
            string strDescText = string.Empty;
            // A result of 0 or less uses a tip without a number; otherwise the gap is formatted
            // into Revive_Tip_1.
            if (nResultScore <= 0)
            {
                strDescText = DataSource.CDataMngr.GetString("Revive_Tip_6");
            }
            else
            {
                strDescText = string.Format(DataSource.CDataMngr.GetString("Revive_Tip_1"), nResultScore);
            }

            DescLabel.text = strDescText;
        }
    }

    private void RecvMsg(int nMsgType, System.Collections.ArrayList args)
    {      
        switch (nMsgType)
        {
            case (int)NetMsg.MsgType.GS2C_WEEKDAY_LOAD_UP_ONE_VALUE:
                // Replies with fewer than four arguments are ignored; args[3] holds the server
                // value and is unboxed directly as an int.
                if (args.Count < 4)
                    break;
                string strDescText = string.Empty;
                // A server value of -1 selects Revive_Tip_7 without any comparison.
                if ((int) args[3] == -1)
                {
                    strDescText = DataSource.CDataMngr.GetString("Revive_Tip_7");
                }
                else
                {
                    int nCurrentCompetitionType = User.main.GetCurrentWeekdayActivityType();
                    int nCompetitionValue = 0;
                    switch (nCurrentCompetitionType)
                    {
                        case 1:
                            int nCurretGoldCount = m_nSubmitGoldCount;
                            // Example: a server value of 1200 against 900 submitted gives a gap of
                            // 300, formatted into the tip for that activity type.
                            nCompetitionValue = (int)args[3] - nCurretGoldCount;
                            strDescText = DataSource.CDataMngr.GetString("Revive_Tip_3");
                            break;
                        case 0:
                            int nCurrentRunDistance = m_nSubmitRunDistance;
                            nCompetitionValue = (int)args[3] - nCurrentRunDistance;
                            strDescText = DataSource.CDataMngr.GetString("Revive_Tip_2");
                            break;
                        case 2:
                            int nCurrentScore = m_nSubmitFinalScore;
                            nCompetitionValue = (int)args[3] - nCurrentScore;
                            strDescText = DataSource.CDataMngr.GetString("Revive_Tip_5");
                            break;
                        case 3:
                            nCompetitionValue = 0;
                            //获取大厅非金币剩余所有物品总数
                            List<ItemPair> itemList = SingleBehaviour<Game>.main.sceneItemBag.Filter(itemPair =>
                            {
                                if (itemPair.pid == "Money_Gold")
                                    return false;
                                return true;
                            });
                            foreach (var itemPair in itemList)
                            {
                                nCompetitionValue += itemPair.count;
                            }
                            nCompetitionValue = (int)args[3] - nCompetitionValue;
                            strDescText = DataSource.CDataMngr.GetString("Revive_Tip_4");
                            break;
                        default:
                            break;
                    }
                    // A gap of 0 or less falls back to Revive_Tip_7; this includes unknown
                    // activity types, which leave the gap at 0.
                    if (nCompetitionValue <= 0)
                    {
                        strDescText = DataSource.CDataMngr.GetString("Revive_Tip_7");
                    }
                    else
                    {
                        strDescText = string.Format(strDescText, nCompetitionValue);
                    }
                }
                //显示反馈
                DescLabel.text = strDescText;
                break;
            default:
                break;
        }
    }
}
