/*
 * Writes enableDoubleMoney to both GameScore double-gold flags, current and next-round.
 */
using UnityEngine;

public class CmdDoubleMoney : CmdBase
{
    public bool enableDoubleMoney = true;

    protected override void OnDo()
    {
        GameScore.nextRoundUseDoubleGoldMode = enableDoubleMoney;
        GameScore.IsDoubleGoldMode = enableDoubleMoney;
    }
}
