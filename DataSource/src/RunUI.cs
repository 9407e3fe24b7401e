/*
 * Updates the in-run buttons and score every frame: retry shows only after failure, and the
 * movement and jump buttons show otherwise. The button handlers raise input events only while the
 * game state is Run.
 */
using UnityEngine;

public class RunUI : MonoBehaviour
{

    public GameObject retryButton;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject jumpButton;

    public UILabel scoreLabel;
    void Update()
    {
        UpdateButtonState();
        // The final score is multiplied by 100 for display, so 12 shows "Score:1200".
        scoreLabel.text = "Score:" + (GameScore.main.scoreFinal*100).ToString();
    }

    void UpdateButtonState()
    {
        ShowButton(retryButton, Game.gameState == GameState.Failed);
        ShowButton(jumpButton, Game.gameState != GameState.Failed);
        ShowButton(leftButton, Game.gameState != GameState.Failed);
        ShowButton(rightButton, Game.gameState != GameState.Failed);
    }

    static void ShowButton(GameObject button, bool isShow)
    {
        // SetActive is called only when the state differs, so unchanged buttons are not toggled
        // every frame; null buttons are ignored.
        if (button != null && button.activeSelf != isShow)
        {
            button.SetActive(isShow);
        }
    }



    public void OnMoveLeft()
    {
        Debug.Log("Left");
        if (Game.gameState == GameState.Run)
        {
            InputControl.Raise(InputControl.onLeft);
        }
    }

    public void OnMoveRight()
    {
        Debug.Log("Right");
        if (Game.gameState == GameState.Run)
        {
            InputControl.Raise(InputControl.onRight);
        }
    }

    public void OnJump()
    {
        if (Game.gameState == GameState.Run)
        {
            Debug.Log("Jump");
            InputControl.Raise(InputControl.onUp);

        }
    }

    public void OnRetry()
    {
        if (Game.gameState == GameState.Failed)
        {

        }
    }

} 
