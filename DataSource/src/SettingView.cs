/*
 * Runs the settings screen, which has three tabs, sound effect and music toggles, a language list
 * and a character name. Start calls Init, which syncs the toggle labels and sprites with the
 * AudioMngr flags. Init then selects the simplified Chinese entry and shows the settings tab with
 * help and about styled unselected. Each OnClick tab method shows its own panel, hides the other
 * two and styles only its own tab; the Remove methods only restyle a tab, so a switch needs both
 * calls. A name change logs in through an added AutoLogin and sends the label text.
 */
using UnityEngine;

public class SettingView : MonoBehaviour
{
    public GameObject settingObj;
    public GameObject helpObj;
    public GameObject helpInfo;
    public GameObject aboutObj;

    public UISprite audioEffectSprite;
    public UILabel audioEffectLabel;
    public UISprite audioMusicSprite;
    public UILabel audioMusicLabel;
    public UISprite settingTabSprite;
    public UILabel settingTabLabel;
    public UISprite helpTabSprite;
    public UILabel helpTabLabel;
    public UISprite aboutTabSprite;
    public UILabel aboutTabLabel;

    public GameObject chineseSimpleObj;
    public GameObject chineseComplexObj;
    public GameObject englishObj;
    public GameObject japaneseObj;
    public GameObject koreanObj;
    public GameObject laotianObj;
    public UILabel charNameLabel;

    /// <summary>
    /// Start position of the help content, saved in Start, which HelpOnClick restores each time the
    /// help tab opens.
    /// </summary>
    private Vector3 helpLocalPostion = new Vector3(0, 0, 0);

    void Start()
    {
        Init();

        // Captured after Init, so the position saved is the one the help content has before any
        // help tab is opened.
        helpLocalPostion = helpInfo.transform.localPosition;
    }

    void Update()
    {
    }

    #region 自定义函数

    private void Init()
    {
        // The label text comes from the string table keyed ON or OFF, while the sprite names are
        // fixed; AuidoEffectOnClick and AudioMusicOnClick repeat this mapping after flipping the
        // flags.
        if (AudioMngr.enableSound)
        {
            audioEffectLabel.text = DataSource.CDataMngr.GetString("Setting_soundeffect_ON");
            audioEffectSprite.spriteName = "soundon";
        }
        else
        {
            audioEffectLabel.text = DataSource.CDataMngr.GetString("Setting_soundeffect_OFF");
            audioEffectSprite.spriteName = "soundoff";
        }

        if (AudioMngr.enableBGM)
        {
            audioMusicLabel.text = DataSource.CDataMngr.GetString("Setting_music_ON");
            audioMusicSprite.spriteName = "musicon";
        }
        else
        {
            audioMusicLabel.text = DataSource.CDataMngr.GetString("Setting_music_OFF");
            audioMusicSprite.spriteName = "musicoff";
        }

        // Runs on every Start, so the language list always opens with the simplified Chinese unit
        // clicked and the other five deselected, whatever was chosen before.
        chineseSimpleObj.GetComponent<LanguageUnit>().OnClick();
        chineseComplexObj.GetComponent<LanguageUnit>().RemoveSelect();
        englishObj.GetComponent<LanguageUnit>().RemoveSelect();
        japaneseObj.GetComponent<LanguageUnit>().RemoveSelect();
        koreanObj.GetComponent<LanguageUnit>().RemoveSelect();
        laotianObj.GetComponent<LanguageUnit>().RemoveSelect();

        // A null or empty character name shows the placeholder text instead of a blank label.
        if (User.main.info.CharName == null || User.main.info.CharName == string.Empty)
        {
            charNameLabel.text = "无";
        }
        else
        {
            charNameLabel.text = User.main.info.CharName;
        }

        // SettingOnClick hides the help and about panels, and the two Remove calls give those tabs
        // the unselected look, so the screen opens on the settings tab.
        SettingOnClick();
        RemoveHelp();
        RemoveAbout();
    }

    #endregion

    public void SettingOnClick()
    {
        settingObj.SetActive(true);
        helpObj.SetActive(false);
        aboutObj.SetActive(false);

        // Selected style uses the "yeqianxz" sprite and a brown gradient from 158,65,2 at the top
        // to 88,24,4 at the bottom, each divided by 255.
        settingTabSprite.spriteName = "yeqianxz";
        settingTabLabel.gradientTop = new Color(158f / 255f, 65f / 255f, 2f / 255f);
        settingTabLabel.gradientBottom = new Color(88f / 255f, 24f / 255f, 4f / 255f);
    }

    public void RemoveSetting()
    {
        // Unselected style uses "yeqianwx" and a blue gradient from 48,180,255 to 10,37,69, each
        // divided by 255; panel visibility is not touched.
        settingTabSprite.spriteName = "yeqianwx";
        settingTabLabel.gradientTop = new Color(48f / 255f, 180f / 255f, 255f / 255f);
        settingTabLabel.gradientBottom = new Color(10f / 255f, 37f / 255f, 69f / 255f);
    }

    public void HelpOnClick()
    {
        settingObj.SetActive(false);
        helpObj.SetActive(true);
        aboutObj.SetActive(false);

        // Returns the help content to its saved position each time the tab opens.
        helpInfo.transform.localPosition = helpLocalPostion;

        helpTabSprite.spriteName = "yeqianxz";
        helpTabLabel.gradientTop = new Color(158f / 255f, 65f / 255f, 2f / 255f);
        helpTabLabel.gradientBottom = new Color(88f / 255f, 24f / 255f, 4f / 255f);
    }

    public void RemoveHelp()
    {
        helpTabSprite.spriteName = "yeqianwx";
        helpTabLabel.gradientTop = new Color(48f / 255f, 180f / 255f, 255f / 255f);
        helpTabLabel.gradientBottom = new Color(10f / 255f, 37f / 255f, 69f / 255f);
    }

    public void AboutOnClick()
    {
        settingObj.SetActive(false);
        helpObj.SetActive(false);
        aboutObj.SetActive(true);

        aboutTabSprite.spriteName = "yeqianxz";
        aboutTabLabel.gradientTop = new Color(158f / 255f, 65f / 255f, 2f / 255f);
        aboutTabLabel.gradientBottom = new Color(88f / 255f, 24f / 255f, 4f / 255f);
    }

    public void RemoveAbout()
    {
        aboutTabSprite.spriteName = "yeqianwx";
        aboutTabLabel.gradientTop = new Color(48f / 255f, 180f / 255f, 255f / 255f);
        aboutTabLabel.gradientBottom = new Color(10f / 255f, 37f / 255f, 69f / 255f);
    }

    public void AuidoEffectOnClick()
    {
        // Flips the shared AudioMngr flag first, so the label and sprite below show the new state.
        AudioMngr.enableSound = !AudioMngr.enableSound;

        if (AudioMngr.enableSound)
        {
            audioEffectLabel.text = DataSource.CDataMngr.GetString("Setting_soundeffect_ON");
            audioEffectSprite.spriteName = "soundon";
        }
        else
        {
            audioEffectLabel.text = DataSource.CDataMngr.GetString("Setting_soundeffect_OFF");
            audioEffectSprite.spriteName = "soundoff";
        }
    }

    public void AudioMusicOnClick()
    {
        AudioMngr.enableBGM = !AudioMngr.enableBGM;

        if (AudioMngr.enableBGM)
        {
            audioMusicLabel.text = DataSource.CDataMngr.GetString("Setting_music_ON");
            audioMusicSprite.spriteName = "musicon";
        }
        else
        {
            audioMusicLabel.text = DataSource.CDataMngr.GetString("Setting_music_OFF");
            audioMusicSprite.spriteName = "musicoff";
        }
    }

    public void ShareOnClick()
    {
        // Opens the share panel view in the navigation stack.
        SingleBehaviour<UINavigation>.main.Open("SettingShare");
    }

    public void StartMovieOnClick()
    {
    }

    public void ChangeNameOnClick()
    {
        // Each click adds another AutoLogin component to this object, and login then reports back
        // through LoginCallback.
        AutoLogin autoLogin = gameObject.AddComponent<AutoLogin>();
        if (null != autoLogin)
        {
            autoLogin.Login(LoginCallback);
        }
    }

    void LoginCallback(bool bLogin)
    {
        if (bLogin)
        {
            // The new name is whatever charNameLabel holds when login succeeds; the loading
            // overlay is started for the change-name return message before the request goes out.
            string strCharName = charNameLabel.text;
            UIAssetLoading.main.StartLoading(UIAssetLoading.LoadingType.NetMsgLoading, NetMsg.MsgType.GS2C_CHANGE_CHAR_NAME_RETURN);
            User.main.ChangeCharName(strCharName);
        }
    }

    public void HelpDrag()
    {
    }
}
