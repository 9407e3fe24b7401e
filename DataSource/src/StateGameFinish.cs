/*
 * When enabled, settles a finished level: recomputes the summary with the player's money bonus
 * percentage, credits money and experience, reports the finish on one distribution channel, sets
 * the summary UI state to 0, opens the summary view and resets the game.
 */
using UnityEngine;
using System;

public class StateGameFinish : MonoBehaviour
{
    private void OnEnable()
    {
        float globalBonusScaleFactor = User.main.snapshot.Get(DataSource.EffectType.MONEY_SUBMIT_COUNT_BY_PERCENT);
        SingleBehaviour<Game>.main.RecalcSummoryInfo(globalBonusScaleFactor);
        try
        {
            User.main.itemMngr.Add(new DataSource.Items.ItemPair[] { SingleBehaviour<Game>.main.summoryTotalMoney });
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + ":");
            Debug.LogError(SingleBehaviour<Game>.main.summoryTotalMoney);
        }

        User.main.info.AddExp(SingleBehaviour<Game>.main.summaryInfo.finalExp);

        if (DataSource.CDataMngr.GetConfig().ChannelName == DataSource.ChannelName.channel360)
            Qihoo360SDK.FinishLevel(SingleBehaviour<LevelMngr>.main.currentLevelName);

        LocalData ld = new LocalData(ENUM_UI_PARAM.E_UI_SUMMARY_STATE);
        ld.SetInt(0);        
        SingleBehaviour<UINavigation>.main.Open("/Summary");
        Game.Reset();
    }

}
