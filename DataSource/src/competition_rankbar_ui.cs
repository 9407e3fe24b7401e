/*
 * Fills one leaderboard row. SetUI stores the player's database id and shows a medal sprite for
 * ranks 1 to 3 or a numeric label for other ranks. It also loads the role texture, fills the name
 * and best score, and recolors the row for the local player versus others. Clicking the row's
 * GameObject queries the stored id, so SetUI has to run before a click for the query to target a
 * real player.
 */
using UnityEngine;
using NetWork;
using DataSource;
using NetMsg;

public class competition_rankbar_ui : MonoBehaviour
{
    public UISprite sprite_rank;
    public UILabel label_rank;
    public GameObject role_icon;
    public UILabel label_username;
    public UILabel label_best_value;
    public UISprite sprite_bg;

    /// <summary>
    /// Medal sprites are indexed by rank minus one, so rank 1 picks the first entry.
    /// </summary>
    string[] rank_icon = {"diyi", "dier", "disan"} ;
    string[] sprite_bg_name = { "weixuantiao674", "xuantiao674" };
    /// <summary>
    /// RGB components on a 0-255 scale. SetUI divides each by 256 to get Unity's 0-1 color range,
    /// so 129 becomes about 0.504.
    /// </summary>
    Vector3 self_color = new Vector3(129, 79, 14);
    Vector3 other_color = new Vector3(15, 100, 132);
    /// <summary>
    /// Stays -1 until SetUI runs.
    /// </summary>
    int m_nDBID = -1;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(gameObject).onClick = OnSelfClicked;
    }

    // 点击头像
    void OnSelfClicked(GameObject ob)
    {
        Debug.Log("self click");
        User.main.QueryPlayerInfo(m_nDBID);
    }
    //更新UI数据
    //uid dbid, nRank 排名，roleiconid 形象，username 玩家名字, nValue 当前最好成绩, bSelf 是否自己
    public void SetUI(int nDBID, int nRank, string roleiconid, string username, int nValue, bool bSelf)
    {
        m_nDBID = nDBID;

        //排名
        if (nRank <= 3)
        {
            label_rank.enabled = false;
            sprite_rank.enabled = true;
            sprite_rank.spriteName = rank_icon[nRank - 1];
        }
        else
        {
            sprite_rank.enabled = false;
            label_rank.enabled = true;
            label_rank.text = nRank.ToString();
        }
        //形象图
        if (role_icon != null)
        {
            Debug.Log("load role icon = " + roleiconid);
            role_icon.GetComponent<TextureLoader>().Reload(roleiconid);
        }
        //玩家名字
        if (label_username != null)
        {
            label_username.text = username;
        }
        //排名成绩值
        if (label_best_value != null)
        {
            label_best_value.text = string.Format(CDataMngr.GetString("Competition_Best"), nValue);
        }

        if (bSelf)
        {
            sprite_bg.spriteName = sprite_bg_name[1];
            label_username.color = new Color(self_color.x / 256, self_color.y / 256, self_color.z / 256);
            label_best_value.color = new Color(self_color.x / 256, self_color.y / 256, self_color.z / 256);
        }
        else
        {
            sprite_bg.spriteName = sprite_bg_name[0];
            label_username.color = new Color(other_color.x / 256, other_color.y / 256, other_color.z / 256);
            label_best_value.color = new Color(other_color.x / 256, other_color.y / 256, other_color.z / 256);
        }
   }

}
