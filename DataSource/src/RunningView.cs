/*
 * Drives the in-run HUD. Each frame it copies the score and the gold count from the shared
 * GameScore and Game singletons into labels, pulses each label with a TweenScale when the value
 * moves, and swaps the grade sprite when the grade rises. Start decides whether the pause and drag
 * controls are visible from a guide record and the failed state, then resets both labels to "0".
 * It also records the starting grade and subscribes to the fail and enter-level events, which
 * OnDestroy removes again so they stop calling a destroyed view. Across frames it keeps the score
 * of the last pulse and the last grade shown.
 */
using UnityEngine;

public class RunningView : MonoBehaviour
{
    public UILabel scoreLabel;
    public UILabel goldLabel;
    public GameObject pauseObj;
    public GameObject dragObj;
    public UISprite gradeSprite;
    public PrefabLink effectLink;
    /// <summary>
    /// Score at which the score label last pulsed. PlayScoreAni starts a new pulse only once the
    /// score has risen past this by the step for its band.
    /// </summary>
    private int m_nLastZoomScore = 0;
    /// <summary>
    /// Indexed by the grade value: grade 0 shows "d" and grade 6 shows "sss". Grades of 7 or more
    /// have no sprite here.
    /// </summary>
    private readonly string[] gradeSpriteName = new string[7]{ "d", "c", "b", "a", "s", "ss", "sss" };
    /// <summary>
    /// Highest grade shown so far. Start overwrites the -1 with the current grade, so PlayGradeAni
    /// tweens only for grades reached after the view appears.
    /// </summary>
    private int m_nLastGrade = -1;

	void Start () 
    {
        //如果游戏继续
        if (GuideCtrl.HasRecord(GuideID.ItemUpgrade2) && Game.gameState != GameState.Failed)
        {            
            // The pause button shows only when the ItemUpgrade2 guide record exists and the game
            // is not in the failed state.
            if (pauseObj != null)
            {
               pauseObj.gameObject.SetActive(true);
            }
        }
        else
        {
            if (pauseObj != null)
            {
                pauseObj.gameObject.SetActive(false);
            }
            
            // In this branch the drag control is hidden only when the game has already failed.
            if (dragObj != null && Game.gameState == GameState.Failed)
            {
                dragObj.SetActive(false);
            }
        }

        scoreLabel.text = "0";
        goldLabel.text = "0";

        GameEvents.OnGameFail += OnGameFailed;
        GameEvents.OnEnterLevel += OnEnterLevel;

        m_nLastGrade = SingleBehaviour<Game>.main.grade;
        // Shows the starting grade at full scale without playing its tween.
        if (m_nLastGrade < gradeSpriteName.Length)
        {
            gradeSprite.gameObject.SetActive(true);
            gradeSprite.transform.localScale = Vector3.one;
            gradeSprite.spriteName = gradeSpriteName[m_nLastGrade];
        }        
	}

    void OnDestroy()
    {
        GameEvents.OnGameFail -= OnGameFailed;
        GameEvents.OnEnterLevel -= OnEnterLevel;
    }
	
	void Update () 
    {
        scoreLabel.text = SingleBehaviour<GameScore>.main.score.ToString();
        // Runs before the gold label is rewritten, so PlayGoldAni compares the new gold count
        // against the text from the previous frame and pulses only on a change.
        PlayGoldAni();

		goldLabel.text = SingleBehaviour<Game>.main.sceneItemBag.Count("Money_Gold").ToString();

        // The score pulse does not compare text. It compares the score against m_nLastZoomScore,
        // so it can run after the label update.
        PlayScoreAni();
        PlayGradeAni();
	}

    private void OnGameFailed()
    {
        if (pauseObj != null)
        {
            pauseObj.gameObject.SetActive(false);
        }

        // On failure the drag control is hidden only while currentRisingCount is below 10;
        // otherwise it stays as it was.
        if (SingleBehaviour<GameScore>.main.currentRisingCount < 10)
        {
            dragObj.SetActive(false);
        }
    }

    private void OnEnterLevel()
    {
        UINavigation.main.Open("/BeginRunning");
    }

    private void PlayGoldAni()
    {
        TweenScale tw = goldLabel.GetComponent<TweenScale>();
        // A pulse starts only when the tween is idle, meaning disabled with its factor near the
        // start. It is a 0.1 s ping-pong scale.
        if (!tw.enabled && tw.tweenFactor < 0.1f)
        {
            if (Game.main.sceneItemBag.Count("Money_Gold").ToString() != goldLabel.text)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
            }
        }
        else
        {
            // While the tween runs, it is switched off as soon as its factor drops under 0.1,
            // which ends the ping-pong near its starting scale.
            if (tw.tweenFactor < 0.1f)
            {
                tw.enabled = false;
            }
        }
    }

    private void PlayScoreAni()
    {
        TweenScale tw = scoreLabel.GetComponent<TweenScale>();
        // The pulse step grows with the score: 200 up to 4000, 500 up to 15000, 1000 up to 50000,
        // and 2000 up to 100000. Scores above that, or of 0 or less, use 5000. For example, at
        // 4600 with the last pulse at 4000 the gap of 600 reaches 500, so it pulses and stores
        // 4600; at 4900 the gap of 300 does not.
        if (SingleBehaviour<GameScore>.main.score > 0 && SingleBehaviour<GameScore>.main.score <= 4000)
        {
            if (!tw.enabled && tw.tweenFactor < 0.1f && SingleBehaviour<GameScore>.main.score - m_nLastZoomScore >= 200)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
                m_nLastZoomScore = SingleBehaviour<GameScore>.main.score;
            }
            else
            {
                // Reached either when the tween is running or when the step is not yet met. Either
                // way a tween whose factor is back under 0.1 is disabled.
                if (tw.tweenFactor < 0.1f)
                {
                    tw.enabled = false;
                }
            }
        }
        else if (SingleBehaviour<GameScore>.main.score > 4000 && SingleBehaviour<GameScore>.main.score <= 15000)
        {
            if (!tw.enabled && tw.tweenFactor < 0.1f && SingleBehaviour<GameScore>.main.score - m_nLastZoomScore >= 500)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
                m_nLastZoomScore = SingleBehaviour<GameScore>.main.score;
            }
            else
            {
                if (tw.tweenFactor < 0.1f)
                {
                    tw.enabled = false;
                }
            }
        }
        else if (SingleBehaviour<GameScore>.main.score > 15000 && SingleBehaviour<GameScore>.main.score <= 50000)
        {
            if (!tw.enabled && tw.tweenFactor < 0.1f && SingleBehaviour<GameScore>.main.score - m_nLastZoomScore >= 1000)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
                m_nLastZoomScore = SingleBehaviour<GameScore>.main.score;
            }
            else
            {
                if (tw.tweenFactor < 0.1f)
                {
                    tw.enabled = false;
                }
            }
        }
        else if (SingleBehaviour<GameScore>.main.score > 50000 && SingleBehaviour<GameScore>.main.score <= 100000)
        {
            if (!tw.enabled && tw.tweenFactor < 0.1f && SingleBehaviour<GameScore>.main.score - m_nLastZoomScore >= 2000)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
                m_nLastZoomScore = SingleBehaviour<GameScore>.main.score;
            }
            else
            {
                if (tw.tweenFactor < 0.1f)
                {
                    tw.enabled = false;
                }
            }
        }
        else
        {
            if (!tw.enabled && tw.tweenFactor < 0.1f && SingleBehaviour<GameScore>.main.score - m_nLastZoomScore >= 5000)
            {
                tw.style = UITweener.Style.PingPong;
                tw.duration = 0.1f;
                tw.enabled = true;
                tw.PlayForward();
                m_nLastZoomScore = SingleBehaviour<GameScore>.main.score;
            }
            else
            {
                if (tw.tweenFactor < 0.1f)
                {
                    tw.enabled = false;
                }
            }
        }
    }

    private void PlayGradeAni()
    {
        // Only a rise in grade triggers the tween. A lower grade leaves the old sprite showing,
        // and grades past the sprite table are only logged, once per frame.
        int nGrade = SingleBehaviour<Game>.main.grade;
        if (nGrade < gradeSpriteName.Length)
        {
            if (nGrade > m_nLastGrade)
            {
                effectLink.loaded = true;
                m_nLastGrade = nGrade;
                // Relies on m_nLastGrade having just been updated, because GradePlayTween reads
                // the sprite name from it.
                GradePlayTween();
            }

        }
        else if( nGrade >= gradeSpriteName.Length)
        {
            Debug.Log("评分：ngrade=" + nGrade);
        }
    }

    private void GradePlayTween()
    {
        gradeSprite.gameObject.SetActive(true);
        gradeSprite.spriteName = gradeSpriteName[m_nLastGrade];
        TweenScale tw = gradeSprite.GetComponent<TweenScale>();
        if (tw != null)
        {
            // Resetting first makes every new grade replay the scale tween from its start, even if
            // the previous one has finished.
            tw.ResetToBeginning();
            tw.PlayForward();
        }
    }
}
