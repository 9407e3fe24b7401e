/*
 * Mutes the role's sound controller while another menu is open, checking this again every frame.
 * The controller is looked up among children on first use and cached once found.
 */
using UnityEngine;

public class PlayerSpeakLogic : MonoBehaviour {

    RoleSoundController m_soundCtrl;
    RoleSoundController soundCtrl
    {
        get
        {
            if (null == m_soundCtrl)
            {
                m_soundCtrl = GetComponentInChildren<RoleSoundController>();
            }
            return m_soundCtrl;
        }
    }

    void	Update () {
        soundEnable  = !UINavigation.IsOtherMenu;
	}

    bool soundEnable
    { 
        get
        {
            return soundCtrl.enableSound;
        }

        set
        {
            if (null != soundCtrl)
            {
                soundCtrl.enableSound = value;
            }
        }
    }
}
