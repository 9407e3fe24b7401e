/*
 * Switches background music by setting the BGM manager's index.
 */
using UnityEngine;

public class CmdPlayBGM : CmdBase
{
    public BGMIndex bgm;

    protected override void OnDo()
    {
        BGMMngr.main.index = this.bgm;
    }
}
