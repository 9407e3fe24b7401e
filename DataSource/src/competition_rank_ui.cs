/*
 * Builds the ranking page for the activity id stored on User. Awake registers RecvMsg with the
 * network. Start logs in through an added AutoLogin whose callback requests the rank list, and
 * meanwhile fills the title and the player's own rank and score (or a no-rank string) from cached
 * User data. When the rank reply arrives, one row per entry is instantiated under itemroot. A
 * player info reply opens a competition_info_ui popup for the matching entry, a personal data
 * notice refreshes the own-rank labels, and OnDestroy unregisters the callback and destroys the
 * rows.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetMsg;
using System;

public class competition_rank_ui : MonoBehaviour
{
	public GameObject prefeb_rank_obj;
	public GameObject itemroot;
	public UILabel label_title;
	public UILabel label_myrank;//self rank
	public UILabel label_score;//self score

	public GameObject info_ui_root;
	public GameObject info_ui;
	string m_strActivityID;
	/// <summary>
	/// Vertical spacing between rows: row i sits at y = -75 * i, so row 3 is at -225.
	/// </summary>
	float item_between_distance = 75f;
	// Use this for initialization
	void Start()
	{
		Debug.LogWarning ("pvp rank start!");
		m_strActivityID = User.main.CurWeekdayActivityID;

		AutoLogin autoLogin = this.gameObject.AddComponent<AutoLogin>();
		// The rank request is sent only after login succeeds; on failure only a log line is
		// written.
		autoLogin.Login(LoadWeekdayRank);
		
		if (label_title != null)
		{
			NetWork.WeekdayActivityData data = User.main.GetWeekdayActivityData(m_strActivityID);
			if (data != null)
			{
				label_title.text = data.m_strTitle;
			}
			else
			{
				label_title.text = DataSource.CDataMngr.GetString("Competition_NoRank");
			}
		}
		if (label_myrank != null && label_score != null)
		{
			NetWork.MyWeekdayData data = User.main.GetMyWeekdayData(m_strActivityID);
			if (data != null)
			{
				label_myrank.text = data.m_nRank.ToString();
				label_score.text = data.m_nValue.ToString();
			}
			else
			{
				label_myrank.text = DataSource.CDataMngr.GetString("Competition_NoRank");
				label_score.text = DataSource.CDataMngr.GetString("Competition_NoRank");
			}
		}
	}
	void LoadWeekdayRank(bool bLogin)
	{
		if(bLogin)
		{
			User.main.LoadWeekdayActivityRank(m_strActivityID);
		}else
		{
			Debug.Log("loadweekday Rank : network error!!");
		}
	}
    private void RecvMsg(Int32 nMsgType, System.Collections.ArrayList args)
    {
        switch (nMsgType)
        {
            //rank
            case (int)NetMsg.MsgType.GS2C_QUERY_WEEKDAY_RANK_RETURN:
				LoadWeekdayRankReturn();
                break;

			//player info
		case (int)NetMsg.MsgType.GS2C_QUERY_WEEKDAY_PLAYER_INFO_RETURN:
			NetMsg.GS2CQueryWeekdayPlayerInfoReturnData playerdata = (NetMsg.GS2CQueryWeekdayPlayerInfoReturnData)args[0];
			QueryPlayerInfoReturn(playerdata);
			break;
		case (int)NetMsg.MsgType.GS2C_MYWEEKDAY_DATA_NOTIFY:
			NetWork.MyWeekdayData data = User.main.GetMyWeekdayData(m_strActivityID);
			if (data != null)
			{
				label_myrank.text = data.m_nRank.ToString();
				label_score.text = data.m_nValue.ToString();
			}
			break;                
        }
        
    }
	/// <summary>
	/// Rank rows created by LoadWeekdayRankReturn, kept so that OnDestroy can remove them.
	/// </summary>
	List<GameObject> newObjs = new List<GameObject>();
	void QueryPlayerInfoReturn(NetMsg.GS2CQueryWeekdayPlayerInfoReturnData ret)
	{
		NetWork.WeekdayActivityData data = User.main.GetWeekdayActivityData(m_strActivityID);
		List<NetWork.WeekdayRank> rankdata = User.main.GetWeekdayActivityRank(m_strActivityID);		
		// Without activity data or rank entries, no popup is shown.
		if(data == null || rankdata==null || rankdata.Count==0)
		{
			return;
		}
		
		for(int i=0;i<rankdata.Count;i++)
		{
			NetWork.WeekdayRank r = rankdata[i];
			// The reply is matched to a rank entry by database id, and only the first match opens
			// a popup.
			if(r.m_nDBID == ret.dbid)
			{
				GameObject newob =  ((GameObject)GameObject.Instantiate(info_ui));
				if(newob != null)
				{									 									
					newob.transform.parent = info_ui_root.transform;
					newob.transform.localPosition = new Vector3(0,0,0);
					newob.transform.localRotation = new Quaternion (0, 0, 0,1);
					newob.transform.localScale = new Vector3 (1, 1, 1);		
                    newob.SetActive(true);
					PrefabLink pf = newob.GetComponent<PrefabLink>();
					pf.loaded = true;
					// The popup script sits on the first child, and its OK and Shop handlers
					// destroy their parent, which is this instantiated copy.
					GameObject ob = newob.transform.GetChild(0).gameObject;
					competition_info_ui pvp_ui = ob.GetComponent<competition_info_ui>();
					if(pvp_ui != null)
					{
                        pvp_ui.SetUI(ret.charname, data.m_strTitle, r.m_nValue.ToString(), ret.bestscore.ToString(), ret.bestdistance.ToString(), ret.bestmoney.ToString(), r.m_strRoleid);
					}else
					{
						Debug.LogError("competition_info_ui not found");
					}
				}
				break;
			}
		}
	}
	void LoadWeekdayRankReturn()
	{	
		Debug.Log ("get rank data!");
		List<NetWork.WeekdayRank> data = User.main.GetWeekdayActivityRank (m_strActivityID);
		if (data.Count != 0)
		{			
			for(int i=0;i<data.Count;i++)
			{
				NetWork.WeekdayRank r = data[i];
				GameObject newob = instance(i);
				if (newob != null)
				{
                    newob.SetActive(true);
					PrefabLink pf = newob.GetComponent<PrefabLink>();
					pf.loaded = true;
					DataSource.Role role = User.main.GetRole(r.m_strRoleid);
					// Marks the row that belongs to the logged-in user by comparing database ids.
					bool bSelf = r.m_nDBID == User.main.DBID ? true : false;                 
					competition_rankbar_ui rankui = newob.GetComponentInChildren<competition_rankbar_ui>();
					// The row icon comes from the role looked up by the entry's role id.
					rankui.SetUI(r.m_nDBID, r.m_nRank, role.data.m_nIconID, r.m_strCharname, r.m_nValue,bSelf);
                    newObjs.Add(newob);
				}
			}
		}
		else
		{
			Debug.Log ("rank count=0!");
		}
	}
	GameObject instance(int nIndex)
	{
		GameObject newobj = null;
		// Returns null when there is no rank prefab. With a prefab but no itemroot, the row is
		// created but left unparented and unpositioned.
		newobj = prefeb_rank_obj != null ? (GameObject)GameObject.Instantiate(prefeb_rank_obj) :null;
		if (newobj != null && itemroot != null)
		{			
			newobj.transform.parent = itemroot.transform;
            newobj.transform.localPosition = new Vector3(0, nIndex * -item_between_distance, 0);
			newobj.transform.localRotation = new Quaternion (0, 0, 0,1);
			newobj.transform.localScale = new Vector3(1,1,1);					        			
        }else
        {
            Debug.Log("treasure ui :ob can not initialized");
        }
        return newobj;
    }
    // Use this for initialization
	void Awake () {
        // Registering in Awake, before Start sends any request, lets the replies to that request
        // reach RecvMsg.
        User.main.net.RegMessageCallback(RecvMsg);
    }

    void OnDestroy()
    {
        if(User.main != null)
        {
            User.main.net.UnRegMessageCallback(RecvMsg);
        }
        for(int i=0;i< newObjs.Count;i++)
        {
            CreateUtility.Destroy(newObjs[i]);
        }
    }
}
