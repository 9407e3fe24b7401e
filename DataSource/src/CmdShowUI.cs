/*
 * Opens the UI at path through the main navigation.
 */
using UnityEngine;

public class CmdShowUI : CmdBase
{
    public string path;

    protected override void OnDo()
    {
        UINavigation.main.Open(path);
    }
}
