/*
 * Implements one entry of the shortcut menu. SetInfo picks a row of menuRes by index, sets the
 * icon sprite and localized name, and records the menu type. A click restyles the entry as pressed
 * and opens the navigation path for that type. ResetState restores the normal style, except while
 * a click is being handled.
 */
using UnityEngine;

public class ShortcutMenuUnit : MonoBehaviour
{
    public UISprite iconSprite;
    public UILabel nameLabel;
    public UISprite bgSprite;

    private bool m_bPress = false;

    /// <summary>
    /// The values 0 to 7 equal the rows of menuRes, so SetInfo casts the index straight to this
    /// type.
    /// </summary>
    enum MenuType
    {
        MENU_NONE = -1,
        MENU_QUEST = 0,                         //任务
        MENU_SCENE = 1,                         //场景
        MENU_SHOP = 2,                          //商店
        MENU_TALISMAN = 3,                      //法宝
        MENU_ACHIEVEMENT = 4,                   //成就
        MENU_PVP=5,                             //PVP
        MENU_MAIL=6,                            //邮件
        MENU_SETTING = 7,                       //设置
    }

    /// <summary>
    /// Each row is {icon sprite name, string table key}, in MenuType order.
    /// </summary>
    private readonly string[,] menuRes =
    {
        {"task", "UI_Main_001"}, {"map", "UI_Main_010"}, {"shop", "UI_Main_003"}, {"fabao", "Treasure_Title1"},
        {"chengjiu", "UI_Main_002"}, {"pvp", "UI_Main_011"}, {"youjian", "UI_Main_005"}, {"set", "UI_Main_004"}
    };

    private MenuType menuType = MenuType.MENU_NONE;
  
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void SetInfo(int nIndex)
    {
        // An out-of-range index changes nothing; if SetInfo never succeeds, the type stays
        // MENU_NONE and a click only restyles the entry.
        if (nIndex < menuRes.GetLength(0) && nIndex >= 0)
        {
            menuType = (MenuType)nIndex;
            iconSprite.spriteName = menuRes[nIndex, 0];
            nameLabel.text = DataSource.CDataMngr.GetString(menuRes[nIndex, 1]);
        }
    }

    public void OnButtonClick()
    {
        // The flag is set for the duration of the click, so a ResetState call made while Open runs
        // leaves the pressed style in place.
        if (m_bPress)
            return;
        m_bPress = true;

        bgSprite.spriteName = "tiaoxdi";
        nameLabel.gradientTop = new Color(159f / 255f, 71f / 255f, 3f / 255f, 1);
        nameLabel.gradientBottom = new Color(92f / 255f, 31f / 255f, 7f / 255f, 1);

        // For example, SetInfo(4) sets the "chengjiu" icon and the "UI_Main_002" text, and a click
        // then opens "/Achievement".
        switch (menuType)
        {
            case MenuType.MENU_QUEST:
                SingleBehaviour<UINavigation>.main.Open("/Quest");
                break;
            case MenuType.MENU_SCENE:
                SingleBehaviour<UINavigation>.main.Open("/SceneChange");
                break;
            case MenuType.MENU_SHOP:
                SingleBehaviour<UINavigation>.main.Open("/shop");
                break;
            case MenuType.MENU_TALISMAN:
                SingleBehaviour<UINavigation>.main.Open("/treasure");
                break;
            case MenuType.MENU_ACHIEVEMENT:
                SingleBehaviour<UINavigation>.main.Open("/Achievement");
                break;
            case MenuType.MENU_PVP:
                SingleBehaviour<UINavigation>.main.Open("/pvp");
                break;
            case MenuType.MENU_MAIL:
                SingleBehaviour<UINavigation>.main.Open("/mail");
                break;
            case MenuType.MENU_SETTING:
                SingleBehaviour<UINavigation>.main.Open("/Setting");
                break;
            default:
                break;
        }
        m_bPress = false;
    }

    public void ResetState()
    {
        if (!m_bPress)
        {
            // Normal style uses the "tiaodi" sprite with a blue gradient from 44,139,206 to
            // 9,82,168, each divided by 255.
            bgSprite.spriteName = "tiaodi";
            nameLabel.gradientTop = new Color(44f / 255f, 139f / 255f, 206f / 255f);
            nameLabel.gradientBottom = new Color(9f / 255f, 82f / 255f, 168f / 255f);
        }
    }
}
