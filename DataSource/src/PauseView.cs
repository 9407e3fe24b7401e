/*
 * Drives the pause screen. Start shows distance, gold and score for the current run. Resuming
 * hides the menu and counts down three seconds before the game resumes. Quitting raises OnRunQuit,
 * resumes the game and exits to the menu.
 */
using UnityEngine;

public class PauseView : MonoBehaviour 
{
    public UILabel countDownLabel;
    public GameObject menuGO;

    public UILabel runDistanceLabel;
    public UILabel goldLabel;
    public UILabel scoreLabel;
    public UILabel pauseTitleLabel;
    public UILabel scoreTitleLabel;
    public UILabel goldTitleLabel;
    public UILabel distTitleLabel;
	public UILabel quitButtonLabel;
    public UILabel backButtonLabel;

    private bool bStartCountDown;
    private const int nCountdown = 3;
    private System.DateTime dateTimeEnd;
    public static event System.Action OnRunQuit;
	// Use this for initialization
	void Start () 
    {
        runDistanceLabel.text = ((int)Odometer.value).ToString() + "米";
        goldLabel.text = Game.main.sceneItemBag.Count("Money_Gold").ToString();
        scoreLabel.text = GameScore.main.score.ToString();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (bStartCountDown == true)
        {
            // Wall-clock DateTime is used, so the countdown does not depend on Unity's time scale.
            System.TimeSpan ts = dateTimeEnd - System.DateTime.Now;
            if (ts.TotalSeconds > 0)
            {
                // Rounds up by truncating and adding one: 2.4 seconds left shows 3, and 0.2 shows
                // 1.
                countDownLabel.text = ((int)(ts.TotalSeconds) + 1).ToString();

            }
            else
            {
                bStartCountDown = false;
                Game.ctrl.GameResume();
            }
        }
	}

    public void BackToGame()
    {
        menuGO.SetActive(false);
        countDownLabel.gameObject.SetActive(true);
        dateTimeEnd = System.DateTime.Now.AddSeconds(nCountdown);
        bStartCountDown = true;
    }

	public void Quit()
	{
		if( OnRunQuit != null )
			OnRunQuit();
			
		Game.ctrl.GameResume();
        Game.ctrl.ExitToMenu();
	}

    
    /// <summary>
    /// Acts as a toggle: during a countdown it cancels it and shows the menu again; otherwise it
    /// starts the countdown.
    /// </summary>
    public void PauseBack()
    {
        if (bStartCountDown)
        {
            menuGO.SetActive(true);
            countDownLabel.gameObject.SetActive(false);
            bStartCountDown = false; 
        }
        else
        {
            BackToGame();
        }
    }

    
}
