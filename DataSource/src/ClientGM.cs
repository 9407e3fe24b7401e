#if CLIENT_DEBUG

using UnityEngine;

public class ClientGM : MonoBehaviour
{

    public GameObject[] Buttons;
    public UILabel userid;
    public UILabel sysinfo;

    private static int counter = 0;

    // Use this for initialization
    void Start()
    {
        sysinfo.text = "型号：" + User.main.Model + "  " + "系统：" + User.main.OperatingSys;
    }

    // Update is called once per frame
    void Update()
    {
        if (counter++ % 10 == 0)
        {
            if (User.main.net.IsConnected())
            {
                userid.text = "UID=" + User.main.UserID;
            }
            else
            {
                userid.text = "未连接! ip=" + DataSource.CDataMngr.GetConfig().IP
                    + ",port=" + DataSource.CDataMngr.GetConfig().Port;
            }
        }
    }

    public void GetGold()
    {
        User.main.itemMngr.Add("Money_Gold", 100000);
    }

    public void GetDiamond()
    {
        User.main.itemMngr.Add("Money_Diamond", 100000);
    }

    public void GetChips()
    {
        User.main.itemMngr.Add("Treasure_Chip1", 1);
        User.main.itemMngr.Add("Treasure_Chip2", 1);
        User.main.itemMngr.Add("Treasure_Chip3", 1);
        User.main.itemMngr.Add("Treasure_Chip4", 1);
        User.main.itemMngr.Add("Treasure_Chip5", 1);
        User.main.itemMngr.Add("Treasure_Chip6", 1);
        User.main.itemMngr.Add("Treasure_Chip7", 1);
        User.main.itemMngr.Add("Treasure_Chip8", 1);
        User.main.itemMngr.Add("Treasure_Chip9", 1);
        User.main.itemMngr.Add("Treasure_Chip10", 1);
        User.main.itemMngr.Add("Treasure_Chip11", 1);
    }

    public void LeveUp()
    {
        int roleExPrice = User.main.info.data.m_nExp2Levelup - User.main.info.exp + 1;
        User.main.info.AddExp(roleExPrice);
    }

    public void ResetAchieve()
    {
        User.main.AchieveContainer.ResetAll();
    }

    public void ResetShop()
    {
        User.main.ResetSceneItem();
    }

    public void ResetTreasure()
    {
        User.main.ResetTreasure();
    }

    public void ResetRoles()
    {
        User.main.ResetRoleData();
    }

    public void ResetAll()
    {
        User.main.ResetAllData();
        QuestManager.main.Init();
        SingleBehaviour<AchieveMngr>.main.Init();
        User.main.ResetSceneItem();
        GuideCtrl.ClearFlag();
    }

    public void CloseBeginerGuide()
    {
        GuideCtrl.FillFlag();
        User.main.enableSave = true;
        User.main.ForceSave();
    }
}
#endif
