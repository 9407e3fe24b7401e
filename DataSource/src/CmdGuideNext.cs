/*
 * Advances the guide with limitId; once ItemUpgrade2 is recorded, user saving is enabled.
 */
using UnityEngine;

public class CmdGuideNext : CmdBase
{
	public GuideID limitId;

	protected override void OnDo()
	{
		GuideCtrl.Next(limitId);

        if (GuideCtrl.HasRecord(GuideID.ItemUpgrade2))
        {
            User.main.enableSave = true;
        }
	}
}
