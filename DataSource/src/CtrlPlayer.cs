/*
 * Keeps the `Player`'s `roleName` equal to the user's current role id: once on Start and again on
 * every role selection event.
 */
using UnityEngine;

public class CtrlPlayer : MonoBehaviour
{
    void Start()
    {
        User.main.events.onSelectRole += OnSelectionRole;
        GetComponent<Player>().roleName = User.main.currentRoleId;
    }

    void OnDestroy()
    {
        // `User.main` may already be gone during teardown, so the handler is removed only if it
        // still exists.
        if (null != User.main)
        {
            User.main.events.onSelectRole -= OnSelectionRole;
        }
    }

    void OnSelectionRole()
    {
        GetComponent<Player>().roleName = User.main.currentRoleId;
    }
}
