/*
 * Activates or deactivates the target GameObject according to isActive.
 */
using UnityEngine;

public class CmdSetActive : CmdBase
{
    public GameObject target;

    public bool isActive = true;

    protected override void OnDo()
    {
        target.SetActive(isActive);
    }
}
