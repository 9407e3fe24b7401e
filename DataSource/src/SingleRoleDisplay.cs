/*
 * On start, finds the scene object named ChangeSingleRole and, if it has a ChangeSingleRole
 * component, passes it the user's current role id; otherwise nothing happens.
 */
using UnityEngine;

public class SingleRoleDisplay : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        SetRole();
    }

    private void SetRole()
    {
        GameObject changeSingleRole = GameObject.Find("ChangeSingleRole");
        if (null == changeSingleRole)
        {
            return;
        }

        ChangeSingleRole singleRole = changeSingleRole.GetComponent<ChangeSingleRole>();
        if (null == singleRole)
        {
            return;
        }

        singleRole.ChangeRole(User.main.currentRoleId);
    }
}
