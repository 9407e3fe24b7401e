/*
 * Handles the switch into the robot map: on enable it freezes time and shows mask views, then
 * after a real-time wait enters the robot map, shows the carrier and restores the time scale. On
 * disable it resumes the street, returns to the normal map, sets role height to 5 and hides the
 * carrier.
 */
using UnityEngine;

public class RobotLogic : MonoBehaviour 
{
    public GameObject carriorObject;

    public float intervals = 1f;

    void OnEnable()
    {
        this.SetCarriorActive(false);
        Time.timeScale = 0;
        UIViewCtrl.mainLayer.Show(UIViewId.UIMaskShow);
        UIViewCtrl.mainLayer.Show(UIViewId.UIMaskHide, intervals);
        // A real-time wait is needed while timeScale is 0; intervals 1 switches after 0.5 seconds.
        CreateUtility.WaitCallRealtime(this, onStart, intervals - 0.5f);
    }

    void onStart()
    {
        StreetMngr.Enter(Level.MapSource.Robot);
        this.SetCarriorActive(true);
        Time.timeScale = 1;
    }

    void SetCarriorActive(bool active)
    {
        try
        {
            if (carriorObject.activeSelf != active)
            {
                carriorObject.SetActive(active);
            }
        }
        catch (System.Exception e)
        {
            Debug.Log(e.ToString());
        }
    }

    void OnDisable()
    {
        UIViewCtrl.mainLayer.Show(UIViewId.None);
        SingleBehaviour<StreetMngr>.main.ResumeStart();
        StreetMngr.Enter(Level.MapSource.Normal);
        Player.main.motion.SetRoleHeight(5);
        this.SetCarriorActive(false);
    }
}
