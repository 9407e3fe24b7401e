using System;
using UnityEngine;
using DataSource;

/// <summary>
/// 结算界面, opened as "/Summary" by StateGameFinish: shows the run's summary, records the bests
/// (reading SummaryInfo.record does that, so it is read once) and raises OnSummary for the quest
/// and achievement checks.
/// </summary>
public class SummeryView : MonoBehaviour
{
    public static event Action OnSummary;

    public UILabel scoreLabel;
    public UILabel distanceLabel;
    public UILabel goldLabel;
    public UILabel expLabel;
    public GameObject bestObj;

    void Start()
    {
        SummaryInfo info = SingleBehaviour<Game>.main.summaryInfo;
        if (null == info)
        {
            return;
        }
        scoreLabel.text = info.score.ToString();
        distanceLabel.text = ((int)info.distance).ToString();
        goldLabel.text = info.totalMoney.count.ToString();
        expLabel.text = info.finalExp.ToString();
        bestObj.SetActive(GameRecord.Best == info.record);
        User.main.Save();

        if (null != OnSummary)
        {
            OnSummary();
        }
    }

    /// <summary>
    /// Back to the main menu.
    /// </summary>
    public void OnOKClick()
    {
        SingleBehaviour<UINavigation>.main.Open("/");
    }
}
