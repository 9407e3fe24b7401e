/*
 * Forces player state: removes the listed buffs, then optionally overrides role state and stage;
 * None leaves either one unchanged.
 */
using UnityEngine;

public class CmdForceControl : CmdBase 
{
    public DataSource.BuffType[] removeBuffs;

    public StageID overrideStage = StageID.None;

    public RoleState overrideRoleState = RoleState.None;

    protected override void OnDo()
    {
        for (var i = 0; i < removeBuffs.Length; ++i)
        {
            // Each BuffType is cast by number to EffectType for removal.
            PlayerEffectMngr.Remove((DataSource.EffectType)removeBuffs[i]);
        }
        if (RoleState.None != overrideRoleState) Player.main.state = overrideRoleState;
        if (StageID.None != overrideStage) Cat.main.stage = (int)overrideStage;
    }
}
