/*
 * Connects to a game server through the shared GSLinker singleton, polls it once per frame for one
 * incoming message, decodes it by type into a protobuf data object and applies it. Some types
 * update User.main directly, some only collect values, and many do both. Collected values go, with
 * the message type, to every callback registered through RegMessageCallback, but only when at
 * least one value was collected. Server lists arrive one entry per message with an index and a
 * total, so for most lists the callback fires only on the last entry. The DB classes and Mail are
 * plain holders filled from these messages.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ProtoBuf;
using EasyNet;
using UnityEngine;
using NetMsg;

namespace NetWork
{
    public class GSNet : MonoBehaviour
    {
        /// <summary>
        /// Multicast delegate of all registered handlers; null while none are registered.
        /// </summary>
        private MsgCallBack m_msgParse;
        /// <summary>
        /// Last connection status text written by the connect and disconnect callbacks; it holds
        /// the success text as well as disconnect messages.
        /// </summary>
        public string lasterrormsg = string.Empty;

        /// <summary>
        /// Returns -1 if already connected, -2 if first-time initialization fails, and 0 once Init
        /// succeeds or a reconnect is requested; success of the connection itself is reported
        /// separately through HadConnect.
        /// </summary>
        public int OpenNet(string IP, int nPort)
        {
            bool flag = GSLinker.GetInstance().IsConnect();
            if (flag)return -1;
            bool initialized = GSLinker.GetInstance().IsInitialized();
            if (!initialized)
            {                
                // The connect and disconnect callbacks are only handed over on this first Init.
                flag = GSLinker.GetInstance().Init(IP, nPort, new NetConnection.DisConnectCallback(this.DisConnected), new NetConnection.ConnectSuccessCallback(this.HadConnect));
                if (!flag)return -2;
            }
            else
            {
                GSLinker.GetInstance().ReConnect(IP, nPort);
            }
            return 0;
        }

        public void CloseNet()
        {
            GSLinker.GetInstance().Finit();
        }

        public void RegMessageCallback(MsgCallBack parseproc)
        {
            // Delegate.Combine appends, so registering the same handler twice makes it run twice
            // per message, and each UnRegMessageCallback removes one copy.
            this.m_msgParse = (MsgCallBack)Delegate.Combine(this.m_msgParse, parseproc);
        }
        public void UnRegMessageCallback(MsgCallBack parseproc)
        {
            this.m_msgParse = (MsgCallBack)Delegate.Remove(this.m_msgParse, parseproc);
        }
        public bool IsConnected()
        {
            return GSLinker.GetInstance().IsConnect();
        }
        public int SendMsg(MsgData msg)
        {
            // Returns the linker's send result unchanged.
            return GSLinker.GetInstance().SendData(msg);
        }
        private void Start()
        {
            bool flag = this.IsConnected();
            EasyNet.Debug.Log("GS IsConnect flag = " + flag.ToString());
        }

        private void Update()
        {
            // Polling from Update means at most one message is handled per frame.
            this.GetMsg();
        }

        public void GetMsg()
        {
            if (!GSLinker.GetInstance().IsConnect())
            {
                return;
            }
            // A null read means nothing is waiting this frame.
            MsgData msgData = GSLinker.GetInstance().ReadData();
            if (msgData == null)
            {
                return;
            }
            // Values for handlers; it stays empty for types that only update local data, and then
            // no handler is called.
            ArrayList arrayList = new ArrayList();
            // The stream wraps the payload and is disposed once the matching case has decoded it.
            using (MemoryStream memoryStream = new MemoryStream(msgData.data))
            {
                SGSerializer serializer = new SGSerializer();
                switch (msgData.nMsgType)
                {
                    // Login reply: passes the dbid to User and signals completion with a single 0.
                    case (int)MsgType.GS2C_USER_LOGIN_RETURN:
                        {
                            S2CLoginReturnData req = serializer.Deserialize(memoryStream, null, typeof(S2CLoginReturnData)) as S2CLoginReturnData;
                            User.main.LoginReturn(req.dbid);
                            arrayList.Add(0);
                            break;
                        }
                    case (int)MsgType.GS2C_CHANGE_CHAR_NAME_RETURN:
                        {
                            GS2CChangeCharNameData req = serializer.Deserialize(memoryStream, null, typeof(GS2CChangeCharNameData)) as GS2CChangeCharNameData;
                            // A failed rename adds nothing, so handlers hear only of successful
                            // renames, after the new name has been saved.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                User.main.info.CharName = req.username;
                                User.main.Save();
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN:
                        {
                            GS2CQueryWeekdayPlayerInfoReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CQueryWeekdayPlayerInfoReturnData)) as GS2CQueryWeekdayPlayerInfoReturnData;
                            // The whole decoded object is passed on rather than separate fields.
                            arrayList.Add(req);
                            break;
                        }
                    case (int)MsgType.GS2C_LOAD_MAIL_RETURN:
                        {
                            // Mails arrive one per message and are merged into the mailbox; the
                            // signal comes once GetMailCount equals the reply's total, so a total
                            // of 4 signals when the mailbox first reports 4 mails.
                            GS2CLoadMailReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CLoadMailReturnData)) as GS2CLoadMailReturnData;
                            Mail mail = new Mail();
                            mail.m_n64MailID = req.mailid;
                            mail.m_strTitle = req.title;
                            mail.m_strText = req.content;
                            mail.m_nRewardType = req.rewardtype;
                            mail.m_nRewardValue = req.rewardvalue;
                            mail.m_strTime = req.sendtime;
                            User.main.m_mailbox.UpdateMail(mail);
                            if (User.main.m_mailbox.GetMailCount() == req.totalcount)
                            {
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_GET_MAIL_RETURN:
                        {
                            GS2CGetMailReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CGetMailReturnData)) as GS2CGetMailReturnData;
                            // Handlers receive mail id, reward type and reward value in that
                            // order.
                            arrayList.Add(req.mailid);
                            arrayList.Add(req.rewardtype);
                            arrayList.Add(req.rewardvalue);
                            break;
                        }
                    case (int)MsgType.GS2C_SENDNOTICE:
                        {
                            GS2CSendNoticeData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSendNoticeData)) as GS2CSendNoticeData;
                            Notice notice = new Notice();
                            notice.m_strActivityID = req.activityid;
                            notice.m_nIndex = req.curindex;
                            notice.m_strTitle = req.title;
                            notice.m_nActType = req.acttype;
                            notice.m_strNoticeText = req.noticetext;
                            notice.m_strTime = req.sendtime;
                            // Index 0 marks the first entry of a batch and is passed to AddNotice
                            // as isFirst.
                            bool isFirst = (req.curindex == 0) ? true : false;
                            User.main.AddNotice(notice, isFirst);
                            // Signals on the last entry, so a total of 3 signals at curindex 2; a
                            // total of 0 signals at once.
                            if (req.totalcount == (req.curindex + 1) || req.totalcount == 0)
                            {
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_LOAD_LOGON_AWARD_RETURN:
                        {
                            GS2CLoadLogonAwardReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CLoadLogonAwardReturnData)) as GS2CLoadLogonAwardReturnData;
                            // Handlers always get result and day; the day is only stored locally
                            // when the result is OK.
                            arrayList.Add(req.ret);
                            arrayList.Add(req.day);
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                User.main.LogonAwardDay = req.day;
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_APPLY_LOGON_AWARD_RETURN:
                        {
                            GS2CApplyLogonAwardReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CApplyLogonAwardReturnData)) as GS2CApplyLogonAwardReturnData;
                            // Passed on as result, day, reward pid and reward count, with no local
                            // change.
                            arrayList.Add(req.ret);
                            arrayList.Add(req.day);
                            arrayList.Add(req.rewardpid);
                            arrayList.Add(req.rewardcount);
                            break;
                        }
                    case (int)MsgType.GS2C_RUNGOLD_MODIFY:
                        {
                            GS2CRunGoldModifyData req = serializer.Deserialize(memoryStream, null, typeof(GS2CRunGoldModifyData)) as GS2CRunGoldModifyData;
                            // Passed on as param, old value and new value.
                            arrayList.Add(req.param);
                            arrayList.Add(req.oldvalue);
                            arrayList.Add(req.newvalue);
                            break;
                        }
                    case (int)MsgType.GS2C_TASK_SUBMIT_RETURN:
                        {
                            GS2CTaskSubmitReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CTaskSubmitReturnData)) as GS2CTaskSubmitReturnData;
                            // Same shape as the gold change with the task id in front.
                            arrayList.Add(req.taskid);
                            arrayList.Add(req.param);
                            arrayList.Add(req.oldvalue);
                            arrayList.Add(req.newvalue);
                            break;
                        }
                    case (int)MsgType.GS2C_ACTIVITYFULFILL:
                        {
                            GS2CActivityFulfillData req = serializer.Deserialize(memoryStream, null, typeof(GS2CActivityFulfillData)) as GS2CActivityFulfillData;
                            // Passed on as result and activity title.
                            arrayList.Add(req.ret);
                            arrayList.Add(req.activitytitle);
                            break;
                        }
                    case (int)MsgType.GS2C_QUERY_WEEKDAY_ACTIVITY_RETURN:
                        {
                            GS2CQueryWeekdayActivityReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CQueryWeekdayActivityReturnData)) as GS2CQueryWeekdayActivityReturnData;
                            // Each weekday activity entry is copied field by field; batching
                            // follows the notice rule, first entry at index 0 and signal on the
                            // last.
                            WeekdayActivityData weekdayActivity = new WeekdayActivityData();
                            weekdayActivity.m_curIndex = req.curindex;
                            weekdayActivity.m_strActivityid = req.activityid;
                            weekdayActivity.m_nActtype = req.acttype;
                            weekdayActivity.m_strStartScene = req.startscene;
                            weekdayActivity.m_nCondition1 = req.condition1;
                            weekdayActivity.m_nCondition2 = req.condition2;
                            weekdayActivity.m_nCondition3 = req.condition3;
                            weekdayActivity.m_strReward1 = req.reward1;
                            weekdayActivity.m_strReward2 = req.reward2;
                            weekdayActivity.m_strReward3 = req.reward3;
                            weekdayActivity.m_nRangecondition1 = req.rangecondition1;
                            weekdayActivity.m_nRangecondition2 = req.rangecondition2;
                            weekdayActivity.m_nRangecondition3 = req.rangecondition3;
                            weekdayActivity.m_strRangereward1 = req.rangereward1;
                            weekdayActivity.m_strRangereward2 = req.rangereward2;
                            weekdayActivity.m_strRangereward3 = req.rangereward3;
                            weekdayActivity.m_nSecondtoend = req.secondtoend;
                            weekdayActivity.m_nSecondTotal = req.secondtotal;
                            weekdayActivity.m_nState = req.state;
                            weekdayActivity.m_strTitle = req.title;
                            weekdayActivity.m_strDesc = req.desc;
                            bool isFirst = (req.curindex == 0) ? true : false;
                            User.main.AddWeekdayActivityData(weekdayActivity, isFirst);
                            if (req.totalcount == (req.curindex + 1) || req.totalcount == 0)
                            {
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_WEEKDAY_FULLFILL_NOTIFY:
                        {
                            GS2CWeekdayActivityFulfillData req = serializer.Deserialize(memoryStream, null, typeof(GS2CWeekdayActivityFulfillData)) as GS2CWeekdayActivityFulfillData;
                            // Passed on as activity id, progress, title and content.
                            arrayList.Add(req.activityid);
                            arrayList.Add(req.progress);
                            arrayList.Add(req.title);
                            arrayList.Add(req.content);
                            break;
                        }
                    case (int)MsgType.GS2C_MYWEEKDAY_DATA_NOTIFY:
                        {
                            GS2CMyWeekdayDataNotifyData req = serializer.Deserialize(memoryStream, null, typeof(GS2CMyWeekdayDataNotifyData)) as GS2CMyWeekdayDataNotifyData;
                            // Unlike the other indexed lists, every entry of this one signals
                            // handlers, not just the last.
                            MyWeekdayData data = new MyWeekdayData();
                            data.m_curIndex = req.curindex;
                            data.m_strActivityid = req.activityid;
                            data.m_nActtype = req.acttype;
                            data.m_nRank = req.rank;
                            data.m_nValue = req.value;
                            data.m_strRoleid = req.roleid;
                            data.m_nRewardFlag1 = req.award1;
                            data.m_nRewardFlag2 = req.award2;
                            data.m_nRewardFlag3 = req.award3;
                            data.m_nRankRewardFlag = req.rankaward;
                            bool isFirst = (data.m_curIndex == 0) ? true : false;
                            User.main.AddMyWeekdayData(data, isFirst);
                            arrayList.Add(0);
                            break;
                        }
                    case (int)MsgType.GS2C_QUERY_WEEKDAY_RANK_RETURN:
                        {
                            UnityEngine.Debug.Log("gsnet get rank-data");
                            GS2CQueryWeekdayRankReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CQueryWeekdayRankReturnData)) as GS2CQueryWeekdayRankReturnData;
                            // Rank entries use the same first-entry and last-entry rule as
                            // notices.
                            WeekdayRank rank = new WeekdayRank();
                            rank.m_curIndex = req.curindex;
                            rank.m_strActivityid = req.activityid;
                            rank.m_nActtype = req.acttype;
                            rank.m_nDBID = req.dbid;
                            rank.m_strCharname = req.charname;
                            rank.m_nRank = req.rank;
                            rank.m_nValue = req.value;
                            rank.m_strRoleid = req.roleid;
                            bool isFirst = (rank.m_curIndex == 0) ? true : false;
                            User.main.AddWeekdayActivityRank(rank, isFirst);
                            if (req.totalcount == (req.curindex + 1) || req.totalcount == 0)
                            {
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_WEEKDAY_LOAD_UP_ONE_VALUE:
                        {
                            GS2CLoadWeekdayUpperValueReturnData req = serializer.Deserialize(memoryStream, null, typeof(GS2CLoadWeekdayUpperValueReturnData)) as GS2CLoadWeekdayUpperValueReturnData;
                            // Passed on as activity id, sn, dbid and value.
                            arrayList.Add(req.activityid);
                            arrayList.Add(req.sn);
                            arrayList.Add(req.dbid);
                            arrayList.Add(req.value);
                            UnityEngine.Debug.Log("GS2C_WEEKDAY_LOAD_UP_ONE_VALUE: id=" + req.activityid + " sn=" + req.sn + " value=" + req.value);
                            break;
                        }
                    case (int)MsgType.GS2C_SYSTEM_NOTICE_NOTIFY:
                        {
                            GS2CSystemNoticeNotifyData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSystemNoticeNotifyData)) as GS2CSystemNoticeNotifyData;
                            SystemNotice systemNotice = new SystemNotice();
                            systemNotice.m_nId = req.id;
                            systemNotice.m_strTitle = req.title;
                            systemNotice.m_strNoticeText = req.content;
                            systemNotice.m_strSendTime = req.sendtime;

                            // A count of 0 stores nothing, so an empty notice list leaves local
                            // notices untouched.
                            if (req.count != 0)
                            {
                                User.main.UpdateSystemNotice(systemNotice);
                            }

                            // Signals only on the last entry and only while User reports an unseen
                            // notice; with count 0 and index 0 the condition is not met.
                            if (req.count == req.index + 1 && User.main.HasNewSystemNotice == true)
                            {
                                arrayList.Add(0);
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_ACHIEVEMENTINFO:
                        {
                            // Batch position goes to AddAchievementInfo; nothing is collected, so
                            // handlers are not called.
                            GS2CSyncAchievementInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncAchievementInfoData)) as GS2CSyncAchievementInfoData;
                            DBAchievementInfo info = new DBAchievementInfo();
                            info.m_strAchievementid = req.AchievementID;
                            info.m_nCurPorgress = req.curProgress;
                            info.m_nTotalProgress = req.totalProgress;
                            info.m_nState = req.isget;
                            info.m_nVer = req.version;
                            User.main.AddAchievementInfo(info, req.TotalCount, req.curIndex);
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_BUYROLEINFO:
                        {
                            GS2CSyncBuyRoleInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncBuyRoleInfoData)) as GS2CSyncBuyRoleInfoData;
                            // A non-OK result clears the stored role info to null; neither branch
                            // notifies handlers.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                DBRoleInfo info = new DBRoleInfo();
                                info.m_nVer = req.version;
                                info.m_strRoleInfo = req.info;
                                info.m_strSaveTime = req.savetime;
                                User.main.BuyRoleInfo = info;
                            }
                            else
                            {
                                User.main.BuyRoleInfo = null;
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_CHARINFO:
                        {
                            GS2CSyncCharInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncCharInfoData)) as GS2CSyncCharInfoData;
                            // On OK the record replaces BaseCharInfo and the local save is
                            // refreshed, otherwise it is set to null; handlers are signalled in
                            // both cases, so they have to check BaseCharInfo themselves.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                DBCharInfo info = new DBCharInfo();
                                info.m_nDBID = req.dbid;
                                info.m_nLevel = req.level;
                                info.m_nExp = req.exp;
                                info.m_strCharname = req.charname;
                                info.m_nBestScore = req.bestscore;
                                info.m_mBestDistance = req.bestdistance;
                                info.m_nGold = req.gold;
                                info.m_nDiamond = req.diamond;
                                info.m_strRoleID = req.curroleid;
                                info.m_strSceneID = req.cursceneid;
                                info.m_nVer = req.version;
                                User.main.BaseCharInfo = info;
                                User.main.UpdateLocalSave();
                            }
                            else
                            {
                                User.main.BaseCharInfo = null;
                            }
                            arrayList.Add(0);
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_SCENEINFO:
                        {
                            GS2CSyncSceneInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncSceneInfoData)) as GS2CSyncSceneInfoData;
                            // Same pattern as role info: set on OK, null otherwise, no signal.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                DBSceneInfo info = new DBSceneInfo();
                                info.m_nVer = req.version;
                                info.m_strUnlockSceneInfo = req.info;
                                info.m_strSaveTime = req.savetime;
                                User.main.SceneInfo = info;
                            }
                            else
                            {
                                User.main.SceneInfo = null;
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_SHOPITEMINFO:
                        {
                            GS2CSyncShopItemInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncShopItemInfoData)) as GS2CSyncShopItemInfoData;
                            // Shop data is kept as a raw string and reset to an empty string on a
                            // non-OK result.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                User.main.ShopItemInfo = req.info;
                            }
                            else
                            {
                                User.main.ShopItemInfo = string.Empty;
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_TREASUREINFO:
                        {
                            GS2CSyncTreasureInfoData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncTreasureInfoData)) as GS2CSyncTreasureInfoData;
                            // Same handling as shop info.
                            if (req.ret == (int)MsgRst.MsgRst_OK)
                            {
                                User.main.TreasureInfo = req.info;
                            }
                            else
                            {
                                User.main.TreasureInfo = string.Empty;
                            }
                            break;
                        }
                    case (int)MsgType.GS2C_SYNC_ITEM:
                        {
                            GS2CSyncItemData req = serializer.Deserialize(memoryStream, null, typeof(GS2CSyncItemData)) as GS2CSyncItemData;
                            // The batch position travels inside the DBItem to AddItemInfo; no
                            // signal is sent.
                            DBItem item = new DBItem();
                            item.m_nCurIndex = req.curIndex;
                            item.m_nTotalCount = req.TotalCount;
                            item.m_nDBID = req.dbid;
                            item.m_strPID = req.pid;
                            item.m_nCount = req.count;
                            item.m_nLevel = req.level;
                            item.m_nType = req.type;
                            item.m_strSaveTime = req.savetime;
                            item.m_nVer = req.version;
                            User.main.AddItemInfo(item);
                            break;
                        }
                    default:
                        // Unknown types are only logged and never reach handlers.
                        UnityEngine.Debug.LogWarning("GetMsg not define msg type :type=" + msgData.nMsgType);
                        break;
                }
            }
            // Handlers get the numeric message type and must read values by position, in the order
            // each case added them.
            if (this.m_msgParse != null && arrayList.Count != 0)
            {
                this.m_msgParse(msgData.nMsgType, arrayList);
            }
        }

        private void HadConnect()
        {
            // Success is also written to lasterrormsg.
            this.lasterrormsg = "GS Connect ok!!!";
            UnityEngine.Debug.Log("GS Connect ok!!!");
        }
        private void DisConnected(int nCode, string strMessage)
        {
            // Stores the code and message so they can be read after the callback has returned.
            this.lasterrormsg = "GS Disconnect code=" + nCode.ToString() + ",msg=" + strMessage;
            UnityEngine.Debug.LogWarning("GS Disconnect code=" + nCode.ToString() + ",msg=" + strMessage);
        }
    }

    /// <summary>
    /// One synced inventory item together with its position in the sync batch.
    /// </summary>
    public class DBItem
    {
        public int m_nTotalCount;
        public int m_nCurIndex;
        public int m_nDBID;
        public string m_strPID;
        public int m_nCount;
        public int m_nLevel;
        public int m_nType;
        public string m_strSaveTime;
        public int m_nVer;
    }
    public class DBRoleInfo
    {
        public int m_nVer;
        public string m_strRoleInfo;
        public string m_strSaveTime;
    }
    public class DBSceneInfo
    {
        public int m_nVer;
        public string m_strUnlockSceneInfo;
        public string m_strSaveTime;
    }
    /// <summary>
    /// Progress of one achievement, filled from the achievement sync where m_nState takes the isget
    /// flag.
    /// </summary>
    public class DBAchievementInfo
    {
        public int m_nDBID;
        public int m_nCurPorgress;
        public int m_nTotalProgress;
        public string m_strAchievementid;
        public int m_nState;
        public string m_strSaveTime;
        public int m_nVer;
    }
    /// <summary>
    /// Base character record, replaced as a whole on each successful char info sync.
    /// </summary>
    public class DBCharInfo
    {
        public int m_nDBID;
        public int m_nLevel;
        public int m_nExp;
        public int m_nBestScore;
        public int m_mBestDistance;
        public int m_nGold;
        public int m_nDiamond;
        public string m_strCharname;
        public string m_strRoleID;
        public string m_strSceneID;
        public string m_strSaveTime;
        public int m_nVer;
    }
    public class Mail
    {
        public long m_n64MailID;
        public string m_strTitle;
        public string m_strText;
        public string m_strNoticeText;
        public int m_nRewardType;
        public string m_nRewardValue;
        public string m_strTime;

        /// <summary>
        /// True only when the reward type is negative; a type of 0 or above counts as not empty.
        /// </summary>
        public bool IsEmpty()
        {
            bool result =false;
            
            if(m_nRewardType < 0) result = true;
            
            return result;
        }
    }
}
