/*
 * Role picker on the main screen: a row of dots, one per role in CDataMngr.roleDict, with a
 * highlight on the selected one, plus sliding lock and unlock info panels and a buy-or-select
 * button. A horizontal drag moves m_nCurrentIndex by one. SetRole then updates the 3D model
 * through MainRoleChange, the dot highlight, Player.main.roleName, the panels and the price label.
 * OnBuyClick selects an owned role or tries to unlock a locked one, opening a charge prompt when
 * currency is short. The tween-finished callbacks keep m_bRoleInfoPop and the indicator arrow in
 * step with which panel is out.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using NetMsg;
using DataSource;
using DataSource.Items;

public class MainRoleSelectView : MonoBehaviour
{
    /// <summary>
    /// Total width that the dot row is spread across.
    /// </summary>
    private const int DOT_WIDTH = 500;
    public GameObject m_parentDot;
    public UISprite m_dotIns;
    public UISprite m_HighlightDot;
    public UILabel roleLockInfoLabel;
    public UILabel roleUnlockInfoLabel;
    public UILabel roleNameLabel;
    public GameObject lockRoleObj;
    public GameObject unlockRoleObj;
    public UITexture moneyIconTex;
    public UILabel moneyCounLabel;
    public UILabel buyLabel;
    public AudioClip dragAudioClip;
    public AudioClip clickAudioClip;
    public UISprite indicateRoleName;

	private string m_strCurRoleId = string.Empty;
    /// <summary>
    /// Dots and role ids share index order; both follow the enumeration order of roleDict.
    /// </summary>
    List<UISprite>  m_alSelectDot = new List<UISprite>();
    List<String> m_listRole = new List<string>();
    private int m_nCurrentIndex;
    private int m_nPreIndex;
    private int m_nNextIndex;
    private bool m_bPress;
    private Direction m_eDirection;
    private bool m_bRoleInfoPop;

    /// <summary>
    /// LEFT is a drag towards negative x and moves to the next role; RIGHT moves to the previous
    /// one.
    /// </summary>
    enum Direction
    {
        NONE,
        LEFT,
        RIGHT
    }

    void Start()
    {
        Init();
    }
    

    void Awake()
    {
        
    }

    void Update()
    {
        
    }


    void ReloadPeopleADot()
    {
        if (null == User.main)
        {
            return; 
        }
        // Each call appends to m_listRole and m_alSelectDot; nothing clears them first.
        int nCount = CDataMngr.roleDict.Count;
        int nRoleIndex = 0;
        foreach (KeyValuePair<string, TableRoleAttr.Group> kp in CDataMngr.roleDict)
        {
            m_listRole.Add(kp.Key);
            // current role 
            if (kp.Key == User.main.currentRoleId)
            {
                m_nCurrentIndex = nRoleIndex;
            }
            // Each dot is a fresh clone of the template sprite, enabled and sized to its pixels,
            // starting at the origin until UIGrid lays it out.
            UISprite dotSlice = (UISprite)UnityEngine.Object.Instantiate(m_dotIns);
            dotSlice.transform.parent = m_parentDot.transform;
            dotSlice.gameObject.SetActive(true);
            dotSlice.MakePixelPerfect();
            dotSlice.transform.localPosition = new Vector3(0, 0, 0);
            m_alSelectDot.Add(dotSlice);
            nRoleIndex++;
        }
        UIGrid grid = m_parentDot.GetComponent<UIGrid>();
        grid.repositionNow = true;
        float totalWidth = DOT_WIDTH;
        // Example: 4 roles give cells 125 wide, and the parent moves to x = -(500 - 125)/2 =
        // -187.5, centring the 500-wide row around x = 0.
        grid.cellWidth = (totalWidth / nCount);
        // Once the grid has laid out the dots, the highlight is moved onto the current dot. Before
        // that, every dot still sits at zero.
        grid.onReposition = OnGridReposition;
		var adjustedPos = m_parentDot.transform.localPosition;
        adjustedPos.x = -(totalWidth - grid.cellWidth) / 2;
		m_parentDot.transform.localPosition = adjustedPos;
    }

    void OnGridReposition()
    {
        CurrentShowDot(m_nCurrentIndex);
    }

    void CurrentShowDot(int nIndex)
    {
        // Out-of-range indices are ignored, including -1 from Init when the current role is not in
        // the table.
        if (nIndex < 0 || nIndex >= m_alSelectDot.Count)
        {
            return;
        }
        UISprite currentActiveDot = m_alSelectDot[nIndex];
        m_HighlightDot.transform.localPosition = currentActiveDot.transform.localPosition + m_parentDot.transform.localPosition;
        m_nCurrentIndex = nIndex;
        
        // At either end of the row, the missing neighbour's index keeps its previous value rather
        // than being clamped.
        if (nIndex - 1 >= 0)
        {
            m_nPreIndex = nIndex - 1;
        }
        if (nIndex + 1 < m_alSelectDot.Count)
        {
            m_nNextIndex = nIndex + 1;
        }
        
    }

    public void OnPeopleDragEnd()
    {
        UIPlaySound uiplaySound = GetComponent<UIPlaySound>();
        if (null != uiplaySound)
        {
            uiplaySound.audioClip = dragAudioClip;
            uiplaySound.Play();
        }

        m_bPress = false;
        // Only the direction latched by the first drag event counts. At the first or last role,
        // the drag end just plays the sound.
        if (m_eDirection == Direction.LEFT)
        {
            if (m_nCurrentIndex >= m_listRole.Count - 1)
            {
                return;
            }

            m_nCurrentIndex += 1;
        }
        else if (m_eDirection == Direction.RIGHT)
        {

            if (m_nCurrentIndex <= 0)
            {
                return;
            }

            m_nCurrentIndex -= 1;
        }
        else
        {
            return;
        }

        SetRole(); 
    }

    void OnPeopleDrag(Vector2 delta)
    {
        // m_bPress latches the first drag event's direction until OnPeopleDragEnd clears it, so
        // later deltas in the same drag are ignored.
        if (m_bPress)
        {
            return;
        }

        if (delta.x < 0)
        {
            m_eDirection = Direction.LEFT;
        }
        else if (delta.x > 0)
        {
            m_eDirection = Direction.RIGHT;
        }
        else
        {
            m_eDirection = Direction.NONE;
        }
        m_bPress = true;
    }

    void SetRole()
    {
        m_strCurRoleId = m_listRole[m_nCurrentIndex];
        if (null != MainRoleChange.main)
        {
            MainRoleChange.main.SetRole(m_strCurRoleId);
        }
        CurrentShowDot(m_nCurrentIndex);

        Role role = User.main.GetRole(m_strCurRoleId);
        if (null == role)
        {
            return;
        }
        TweenPosition lock_tp = lockRoleObj.GetComponent<TweenPosition>();
        TweenPosition unlock_tp = unlockRoleObj.GetComponent<TweenPosition>();
        // This is set for locked roles as well, while User.main.currentRoleId changes only for
        // valid roles.
        Player.main.roleName = m_strCurRoleId;

        if (role.valid)
        {
            User.main.currentRoleId = m_strCurRoleId;
            User.main.RefreshNow();
            // Owned role: whichever panel is out is retracted, checking the lock panel first, and
            // the indicator is set to match.
            if (lock_tp.direction == AnimationOrTween.Direction.Forward)
            {
                lock_tp.delay = 0;
                lock_tp.PlayReverse();
                indicateRoleName.transform.localRotation = Quaternion.Euler(0, 0, 0);
            }
            else if (unlock_tp.direction == AnimationOrTween.Direction.Forward)
            {
                unlock_tp.delay = 0;
                unlock_tp.PlayReverse();
                indicateRoleName.transform.localRotation = Quaternion.Euler(180, 0f, 0f);
            }
            
        }
        else
        {
            // Locked role: the lock panel restarts from its beginning. If the unlock panel is out,
            // it slides back first and the lock panel starts 0.5 s later.
            if (lock_tp.direction == AnimationOrTween.Direction.Forward)
            {
                lock_tp.ResetToBeginning();
            }

            if (unlock_tp.direction == AnimationOrTween.Direction.Forward)
            {
                unlock_tp.PlayReverse();
                lock_tp.delay = 0.5f;
            }
            else
            {
                lock_tp.delay = 0;
            }
            lock_tp.PlayForward();
            indicateRoleName.transform.localRotation = Quaternion.Euler(180f, 0f, 0);

            
            if (null != role)
            {
                if (!role.upgradeConsume.IsEmpty && null != moneyIconTex)
                {
                    ItemData itemData = CDataMngr.GetItemData(role.upgradeConsume.pid);
                    if (null != itemData)
                    {
                        moneyIconTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
                    }
                    
                    // Gold and diamond prices show the raw count. Any other currency shows count /
                    // 100 with integer division, e.g. 650 becomes "6".
                    if (role.upgradeConsume.pid == "Money_Gold")
                    {
                        moneyCounLabel.text = role.upgradeConsume.count.ToString();
                    }
                    else if (role.upgradeConsume.pid == "Money_Diamond")
                    {
                        moneyCounLabel.text = role.upgradeConsume.count.ToString();
                    }
                    else
                    {
                        moneyCounLabel.text = (role.upgradeConsume.count/100).ToString();
                    }
                }
            }
        }

        // Both labels use text built from the role's first effect only; with no effects, they keep
        // their old text.
        if (role.data.effect.Count != 0)
        {
            roleLockInfoLabel.text = EffectTextMaker.GetNoLevelupEffectString(role.text, role.data.effect[0].op, role.data.effect[0].value);
            roleUnlockInfoLabel.text = EffectTextMaker.GetNoLevelupEffectString(role.text, role.data.effect[0].op, role.data.effect[0].value);
        }

        roleNameLabel.text = role.name;
    }

    public void Init()
    {
        ReloadPeopleADot();
        // The index is looked up again after the dots are built, and a result of -1 stops before
        // SetRole.
        m_nCurrentIndex = m_listRole.FindIndex(delegate(string roleID) { if (roleID == User.main.currentRoleId) { return true; } return false; });
        CurrentShowDot(m_nCurrentIndex);

        if (m_nCurrentIndex < 0)
        {
            return;
        }
        SetRole();
    }

    public void OnBuyClick()
	{
        UIPlaySound uiplaySound = GetComponent<UIPlaySound>();
        if (null != uiplaySound)
        {
            uiplaySound.audioClip = clickAudioClip;
            uiplaySound.Play();
        }

        Role role = User.main.GetRole(m_strCurRoleId);
        if (null == role)
        {
            return;
        }

        // An owned role that is already current ends here, with only the click sound played.
        if (role.valid)
        {
            if (User.main.currentRoleId != m_strCurRoleId)
            {
                User.main.currentRoleId = m_strCurRoleId;
                User.main.RefreshNow();
            }
            else
            {
                return;
            }
        }
        else
        {
            // When the unlock fails, NotEnoughItem names the short currency. Gold and diamond open
            // the matching charge shop, and Money_RMB shows the NO_CHARGE common message. Any
            // other value returns without a prompt.
            bool bRet = User.main.UnlockRole(m_strCurRoleId);
            
            // if unlock failed means it's not enough money
            if (!bRet)
            {
                if (User.main.itemMngr.NotEnoughItem.CompareTo("Money_Gold") == 0)
                {
                    ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_SHOP_GOLD, null, null);
                }
                else if (User.main.itemMngr.NotEnoughItem.CompareTo("Money_Diamond") == 0)
                {
                    ChargeMngr.main.PrepareCharge(ChargeMngr.ChargeFormat.E_SHOP_DIAMOND, null, null);
                }
                else if(User.main.itemMngr.NotEnoughItem.CompareTo("Money_RMB") == 0)
                {
                    ChargeItem singleItem = new ChargeItem();
                    singleItem.m_nChargeId = string.Empty;
                    singleItem.m_nChargeType = ChargeType.E_TYPE_ROLE;
                    PopWindowMngr.main.ShowComMessage(UIViewId.UICommonMsg, UICommonMsg.UICommonMsgType.NO_CHARGE);	
                }
                return;
            }
			// On the channel360 channel, the purchase is also passed to the channel SDK with the
			// role name and its price.
			if (CDataMngr.GetConfig ().ChannelName == ChannelName.channel360) {
				Qihoo360SDK.buy (role.name, "buy from main", 1, role.upgradeConsume.pid, role.upgradeConsume.count);
			}
        }

        TweenPosition lock_tp = lockRoleObj.GetComponent<TweenPosition>();
        TweenPosition unlock_tp = unlockRoleObj.GetComponent<TweenPosition>();
        // If the lock panel is out, it retracts and the unlock panel waits 0.5 s before sliding
        // in.
        if (lock_tp.direction == AnimationOrTween.Direction.Forward)
        {
            lock_tp.PlayReverse();
            unlock_tp.delay = 0.5f;
        }
        else
        {
            unlock_tp.delay = 0;
        }
        // This branch runs whenever role.valid is true at this point. The role becomes current,
        // and once AutoLogin succeeds, UnlockCharacterNotify is called for it; then the unlock
        // panel slides in.
        if (role.valid)
        {
            User.main.currentRoleId = m_strCurRoleId;
            AutoLogin autoLogin = gameObject.GetComponent<AutoLogin>();
            if (null == autoLogin)
            {
                autoLogin = gameObject.AddComponent<AutoLogin>();
            }
            
            autoLogin.Login(delegate(bool bLogin)
            {
                if (bLogin)
                {
                    User.main.UnlockCharacterNotify(User.main.currentRoleId);
                }
            });

            unlock_tp.PlayForward();
            indicateRoleName.transform.localRotation = Quaternion.Euler(180, 0f, 0f);
        }
        else
        {
            // Otherwise the price icon and count are refreshed, using the same rules as SetRole.
            if (null != role)
            {
                if (!role.upgradeConsume.IsEmpty && null != moneyIconTex)
                {
                    ItemData itemData = CDataMngr.GetItemData(role.upgradeConsume.pid);
                    if (null != itemData)
                    {
                        moneyIconTex.GetComponent<TextureLoader>().Reload(itemData.iconID);
                    }

                    if (role.upgradeConsume.pid == "Money_Gold")
                    {
                        moneyCounLabel.text = role.upgradeConsume.count.ToString();
                    }
                    else if (role.upgradeConsume.pid == "Money_Diamond")
                    {
                        moneyCounLabel.text = role.upgradeConsume.count.ToString();
                    }
                    else
                    {
                        moneyCounLabel.text = (role.upgradeConsume.count/100).ToString();
                    }
                }
            }
        }


    }

    public void OnRoleNameClick()
	{
        Role role = User.main.GetRole(m_strCurRoleId);
        if (null == role)
        {
            return;
        }
        TweenPosition lock_tp = lockRoleObj.GetComponent<TweenPosition>();
        TweenPosition unlock_tp = unlockRoleObj.GetComponent<TweenPosition>();

        // Toggles the panel that matches the role's locked or owned state, with no delay.
        if (role.valid)
        {
            unlock_tp.delay = 0;
            unlock_tp.Toggle();
        }
        else
        {
            lock_tp.delay = 0;
            lock_tp.Toggle();
        }
        
    }

    public void LockTweenFinished()
    {
        TweenPosition lock_tp = lockRoleObj.GetComponent<TweenPosition>();
        // A finished forward tween means the panel is now out: this is recorded and the indicator
        // flips 180° about X.
        if (lock_tp.direction == AnimationOrTween.Direction.Forward)
        {
            m_bRoleInfoPop = true;
            indicateRoleName.transform.localRotation = Quaternion.Euler(180, 0f, 0f);
        }
        else
        {
            m_bRoleInfoPop = false;
            indicateRoleName.transform.localRotation = Quaternion.Euler(0, 0f, 0f);
        }
    }

    public void UnlockTweenFinished()
    {
        TweenPosition unlock_tp = unlockRoleObj.GetComponent<TweenPosition>();
        if (unlock_tp.direction == AnimationOrTween.Direction.Forward)
        {
            m_bRoleInfoPop = true;
            indicateRoleName.transform.localRotation = Quaternion.Euler(180, 0f, 0f);
        }
        else
        {
            m_bRoleInfoPop = false;
            indicateRoleName.transform.localRotation = Quaternion.Euler(0, 0f, 0f);
        }
    }

    public void BgOnClick()
    {
        // A background click closes an open panel by toggling it again.
        if (m_bRoleInfoPop)
        {
            OnRoleNameClick();
        }
    }
}
