/*
 * Loads the scene named sceneName through Application.LoadLevel when run.
 */
using UnityEngine;

public class CmdLoadLevel : CmdBase
{
    public string sceneName;

    protected override void OnDo()
    {
        Application.LoadLevel(sceneName);
    }
}
