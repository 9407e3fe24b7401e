/*
 * Opens the named page on the main UI navigation.
 */
using UnityEngine;

public class CmdNavigationOpen : CmdBase
{
    public string pageName;

    protected override void OnDo()
    {
        UINavigation.main.Open(pageName);
    }
}
