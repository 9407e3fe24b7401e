/*
 * Sets or clears the record flag for one guide id.
 */
using UnityEngine;

public class CmdGuideSet : CmdBase
{
	public GuideID guideID;

    public bool has;

	protected override void OnDo()
	{
		GuideCtrl.SetFlag(guideID, has);
	}
}
