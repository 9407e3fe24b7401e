/*
 * Drives one row of the treasure list. SetPID and SetCallBack store the treasure id and a refresh
 * callback, then SetUI paints the row in one of four states: it picks the progress text, the point
 * sprite, the button look, the gradient colors and how many fragment masks stay covered. A click
 * checks the inventory for that id. A missing treasure is unlocked and an owned one is equipped on
 * the current role; on success the row calls the refresh callback and plays the unlock clip. Both
 * the id and the callback must be set before the button is clicked.
 */
using UnityEngine;
using DataSource;

public class treasure_item_ui : MonoBehaviour 
{
    public GameObject treasurebg = null;
    public GameObject treasureicon = null;
    /// <summary>
    /// One sprite per fragment slot. SetMask expects exactly as many entries as fragments needed
    /// and uncovers one slot per fragment owned.
    /// </summary>
    public UISprite[] mask = null;
    public UISprite greenpoint = null;
    public UISprite button_sprite = null;

    public UILabel name_label = null;
    public UILabel text_label = null;
    public UILabel suipian_count_label = null;
    public UILabel progress_label = null;
    public UILabel button_label = null;

    public GameObject unlockbutton = null;
    public AudioClip unlockclip=null;
    /// <summary>
    /// Shown only in the locked state with enough fragments; SetUI hides it first on every call.
    /// </summary>
    public GameObject UNLOCK_EFFECT;
    
    
    
    /// <summary>
    /// Invoked without a null check after a successful unlock or equip, so SetCallBack must run
    /// before the first click.
    /// </summary>
    private RefreshUICallBack m_callback = null;


    /// <summary>
    /// Keys for CDataMngr.GetString. The two lock keys are formatted with the owned and needed
    /// fragment counts, the equipped key with a character name, and the fragment key with the owned
    /// count.
    /// </summary>
    private string lock_string_green = "Treasure_Clew1_2";
    private string lock_string_red = "Treasure_Clew1_1";
    private string unlock_string = "Treasure_Clew3";
    private string equiped_string = "Treasure_Clew2";
    private string suipian_string = "Treasure_Clew4";
    /// <summary>
    /// Sprite names, assigned directly to greenpoint and button_sprite rather than looked up.
    /// </summary>
    private string green_point = "canusept";
    private string red_point = "unlockpt";
    private string blue_point = "usingpt";
    private string button_lock_string = "Treasure_Button4";
    private string button_unlock_string = "Treasure_Button1";
    private string button_equiped_string = "Treasure_Button2";
    private string button_lock_bg = "jiesuo";
    private string button_unlock_bg = "zhuangbei";
    private string button_equiped_bg = "zhuanbeiing";
    

    /// <summary>
    /// Gradient ends as 0-255 RGB triples, paired as top and bottom. Every use divides each part by
    /// 256, so 255 becomes about 0.996 and 228 about 0.89.
    /// </summary>
    private Vector3 m_unlock_color1 = new Vector3(255, 255, 255);
    private Vector3 m_unlock_color2 = new Vector3(255, 228, 86);
    private Vector3 m_equip_color1 = new Vector3(0, 222, 215);
    private Vector3 m_equip_color2 = new Vector3(0, 62, 86);
    private Vector3 m_equiped_color1 = new Vector3(237, 101, 27);
    private Vector3 m_equiped_color2 = new Vector3(94, 31, 0);
    private Vector3 m_cannotunlocktxt_color1 = new Vector3(254, 243, 138);
    private Vector3 m_cannotunlocktxt_color2 = new Vector3(239, 164, 54);
    private Vector3 m_canunlocktxt_color1 = new Vector3(254, 251, 136);
    private Vector3 m_canunlocktxt_color2 = new Vector3(110, 242, 75);
    private Vector3 m_afterunlocktxt_color1 = new Vector3(236, 244, 52);
    private Vector3 m_afterunlocktxt_color2 = new Vector3(63, 255, 196);
    private Vector3 m_equipedtxt_color1 = new Vector3(254, 248, 129);
    private Vector3 m_equipedtxt_color2 = new Vector3(60, 253, 84);

    /// <summary>
    /// Used both to look up ownership and as the id to unlock, equip and report.
    /// </summary>
    private string m_strTreasurepid = string.Empty;
    
    void Start()
    {
        if (unlockbutton)
        {
            UIEventListener.Get(unlockbutton).onClick = this.OnClicked;
        }
    }

    public void SetCallBack(RefreshUICallBack callback)
    {
        this.m_callback=callback;
    }
    
    /// <summary>
    /// Completion handler for the login started after an unlock. The server is told of the treasure
    /// only when the login succeeded; otherwise only a log line is written.
    /// </summary>
    void SendUnlockNotify(bool bLogined)
    {
        if (bLogined)
        {
            User.main.UnlockTreasureNotify(m_strTreasurepid);
        }
        else
        {
            Debug.Log("cannot connect server,send unlocktreasurenotify error");
        }
    }
    void OnClicked(GameObject button)
    {
        // Ownership decides the action. No inventory item with this id means the click unlocks it;
        // any owned treasure, whatever state it shows, is equipped on the current role.
        DataSource.Items.Item t = User.main.itemMngr.Find(this.m_strTreasurepid);
        if (t == null)
        {
            bool b = User.main.UnlockTreasure(this.m_strTreasurepid);
            if (b==true)
            {
                // The callback rebuilds every row, and this row may be among the ones destroyed.
                // For that reason, the sound and login steps only use locals, and the login runs on
                // its own game object so it outlives this row.
                m_callback();
                UIPlaySound Sounds = new UIPlaySound();
                Sounds.audioClip = this.unlockclip;
                Sounds.Play();
                GameObject loginObj = new GameObject("AutoLogin");
                AutoLogin poLogin = loginObj.AddComponent < AutoLogin >();
                // When the login finishes, with or without success, the notify step runs and the
                // temporary login object is destroyed.
                poLogin.Login(delegate(bool bLogined)
                {
                    this.SendUnlockNotify(bLogined);
                    if (loginObj != null)
                    {
                        Destroy(loginObj);
                    }
                });
                
            }
            else
            {
                Debug.Log("unlock treasure error");
                // A failed unlock shows a message box with the Treasure_Clew5 text and leaves the
                // list as it is.
                User.main.MessageBox(CDataMngr.GetString("Treasure_Clew5"), 2);
            }
        }
        else
        {
            bool b = User.main.EquipTreasure(User.main.currentRoleId, m_strTreasurepid);
            // Only a successful equip refreshes the list and plays the sound.
            if (b==true)
            {
                m_callback();
                UIPlaySound Sounds = new UIPlaySound();
                Sounds.audioClip = this.unlockclip;
                Sounds.Play();
            }                        
        }
    }

    public void SetPID(string strPid)
    {
        this.m_strTreasurepid = strPid;
    }

    //type : 1,unlock  0,lock  2,have   3,other equiped
    public void SetUI(string treasureIcon,string title,string strtext,int nSuipianCount,int nNeedSuipianCount,int nState,string strEquipedCharName)
    {
        
        // Hidden on every call so a repainted row does not keep the effect; only the
        // enough-fragments branch turns it back on.
        this.UNLOCK_EFFECT.SetActive(false);

        this.name_label.text = title;
        this.text_label.text = strtext;
        // The icon is reloaded only when the icon object carries a TextureLoader.
        TextureLoader loader = this.treasureicon.GetComponent<TextureLoader>();
        if (loader != null)
        {
            loader.Reload(treasureIcon);
        }

        switch (nState)
        {
            case 0:
                {
                    // With enough fragments, e.g. 9 of 9, the row gets the green point, a
                    // half-dimmed icon on a full-brightness background, and the effect. With 5 of
                    // 9 it gets the red point, and the icon and background are both dimmed.
                    if (nSuipianCount >= nNeedSuipianCount)
                    {
                        this.greenpoint.spriteName = this.green_point;
                        this.progress_label.text = string.Format(CDataMngr.GetString(this.lock_string_green), nSuipianCount, nNeedSuipianCount);

                        this.progress_label.gradientTop = new Color(m_canunlocktxt_color1.x / 256, m_canunlocktxt_color1.y / 256, m_canunlocktxt_color1.z / 256);
                        this.progress_label.gradientBottom = new Color(m_canunlocktxt_color2.x / 256, m_canunlocktxt_color2.y / 256, m_canunlocktxt_color2.z / 256);
                        this.progress_label.applyGradient = true;

                        
                        this.treasureicon.GetComponent<UITexture>().color=new Color(0.5f,0.5f,0.5f,1);
                        this.treasurebg.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                        this.UNLOCK_EFFECT.SetActive(true);
                    }
                    else
                    {
                        this.greenpoint.spriteName = this.red_point;
                        this.progress_label.text = string.Format(CDataMngr.GetString(this.lock_string_red), nSuipianCount, nNeedSuipianCount);

                        this.progress_label.gradientTop = new Color(m_cannotunlocktxt_color1.x / 256, m_cannotunlocktxt_color1.y / 256, m_cannotunlocktxt_color1.z / 256);
                        this.progress_label.gradientBottom = new Color(m_cannotunlocktxt_color2.x / 256, m_cannotunlocktxt_color2.y / 256, m_cannotunlocktxt_color2.z / 256);
                        this.progress_label.applyGradient = true;
                        this.treasureicon.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1);
                        this.treasurebg.GetComponent<UITexture>().color = new Color(0.5f, 0.5f, 0.5f, 1);

                    }

                    // Locked rows get the unlock-style button whether or not enough fragments are
                    // owned; the click decides whether unlocking works.
                    this.button_sprite.spriteName = this.button_lock_bg;
                    this.button_label.text = CDataMngr.GetString(this.button_lock_string);
                    this.button_label.gradientTop = new Color(m_unlock_color1.x / 256, m_unlock_color1.y / 256, m_unlock_color1.z / 256);
                    this.button_label.gradientBottom = new Color(m_unlock_color2.x / 256, m_unlock_color2.y / 256, m_unlock_color2.z / 256);
                    this.button_label.applyGradient = true;

                    // With 5 of 9 owned, slots 0-4 are uncovered and slots 5-8 stay masked.
                    SetMask(nSuipianCount, nNeedSuipianCount);
                    
                }
                break;
            case 1:
                {
                    this.greenpoint.spriteName = this.green_point;
                    this.progress_label.text = CDataMngr.GetString(this.unlock_string);

                    this.progress_label.gradientTop = new Color(m_afterunlocktxt_color1.x / 256, m_afterunlocktxt_color1.y / 256, m_afterunlocktxt_color1.z / 256);
                    this.progress_label.gradientBottom = new Color(m_afterunlocktxt_color2.x / 256, m_afterunlocktxt_color2.y / 256, m_afterunlocktxt_color2.z / 256);
                    this.progress_label.applyGradient = true;

                    this.button_sprite.spriteName = this.button_unlock_bg;
                    this.button_label.text = CDataMngr.GetString(this.button_unlock_string);
                    this.button_label.gradientTop = new Color(m_equip_color1.x / 256, m_equip_color1.y / 256, m_equip_color1.z / 256);
                    this.button_label.gradientBottom = new Color(m_equip_color2.x / 256, m_equip_color2.y / 256, m_equip_color2.z / 256);
                    this.button_label.applyGradient = true; 

                    // Passing the needed count as the current count uncovers every slot, since
                    // every index is below it.
                    SetMask(nNeedSuipianCount,nNeedSuipianCount);
                    this.treasureicon.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
                    this.treasurebg.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            // Equipped on the current role: blue point, text naming that role, and the equipped
            // button style.
            case 2:
                {
                    this.greenpoint.spriteName = this.blue_point;
                    this.progress_label.text = string.Format(CDataMngr.GetString(this.equiped_string),strEquipedCharName);

                    this.progress_label.gradientTop = new Color(m_equipedtxt_color1.x / 256, m_equipedtxt_color1.y / 256, m_equipedtxt_color1.z / 256);
                    this.progress_label.gradientBottom = new Color(m_equipedtxt_color2.x / 256, m_equipedtxt_color2.y / 256, m_equipedtxt_color2.z / 256);
                    this.progress_label.applyGradient = true;

                    this.button_sprite.spriteName = this.button_equiped_bg;
                    this.button_label.text = CDataMngr.GetString(this.button_equiped_string);
                    this.button_label.gradientTop = new Color(m_equiped_color1.x / 256, m_equiped_color1.y / 256, m_equiped_color1.z / 256);
                    this.button_label.gradientBottom = new Color(m_equiped_color2.x / 256, m_equiped_color2.y / 256, m_equiped_color2.z / 256);
                    this.button_label.applyGradient = true; 
                    
                    SetMask(nNeedSuipianCount,nNeedSuipianCount);
                    this.treasureicon.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
                    this.treasurebg.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;
            // Equipped on another role. The text names that role, but the point, gradient and
            // button match the owned state, so the button still offers equipping on the current
            // role.
            case 3:
                {
                    this.greenpoint.spriteName = this.green_point;
                    this.progress_label.text = string.Format(CDataMngr.GetString(this.equiped_string), strEquipedCharName);

                    this.progress_label.gradientTop = new Color(m_afterunlocktxt_color1.x / 256, m_afterunlocktxt_color1.y / 256, m_afterunlocktxt_color1.z / 256);
                    this.progress_label.gradientBottom = new Color(m_afterunlocktxt_color2.x / 256, m_afterunlocktxt_color2.y / 256, m_afterunlocktxt_color2.z / 256);
                    this.progress_label.applyGradient = true;

                    this.button_sprite.spriteName = this.button_unlock_bg;
                    this.button_label.text = CDataMngr.GetString(this.button_unlock_string);
                    this.button_label.gradientTop = new Color(m_equip_color1.x / 256, m_equip_color1.y / 256, m_equip_color1.z / 256);
                    this.button_label.gradientBottom = new Color(m_equip_color2.x / 256, m_equip_color2.y / 256, m_equip_color2.z / 256);
                    this.button_label.applyGradient = true;

                    SetMask(nNeedSuipianCount,nNeedSuipianCount);
                    this.treasureicon.GetComponent<UITexture>().color = new Color(1, 1, 1, 1);
                    this.treasurebg.GetComponent<UITexture>().color = new Color(1f, 1f, 1f, 1f);
                }
                break;


        }
        // Runs for every state, so the owned count shows even when all slots are uncovered. A
        // state outside 0-3 leaves the previous progress text and button and updates only name,
        // description, icon and this count.
        this.suipian_count_label.text = string.Format(CDataMngr.GetString(this.suipian_string), nSuipianCount);


        
    }
    /// <summary>
    /// When the mask array length differs from the needed count, it only logs and leaves every mask
    /// as it was. A current count at or above the needed count uncovers all slots.
    /// </summary>
    void SetMask(int nCurCount, int nNeedCount)
    {

        if (mask.Length == nNeedCount)
        {
            for (int i = 0; i < nNeedCount; i++)
            {
                if (i < nCurCount)
                {
                    mask[i].enabled = false;
                }
                else
                {
                    mask[i].enabled = true;
                }

            }
        }
        else
        {
            Debug.Log("treasure:mask count != need count");
        }
        
    }
    
    
    /// <summary>
    /// Parameterless refresh hook; the treasure list passes its own rebuild method here.
    /// </summary>
    public delegate void RefreshUICallBack();
    
}
