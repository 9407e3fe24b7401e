/*
 * Maps the Escape key to a back action chosen by the game state, and pauses a running game when
 * the application is sent to the background. Escape is ignored until the ItemUpgrade2 guide step
 * has been recorded.
 */
using UnityEngine;

public class KeyListener : MonoBehaviour {
    void Start() {
    }

    void Update() {
        if(Input.GetKeyDown(KeyCode.Escape) && GuideCtrl.HasRecord(GuideID.ItemUpgrade2)) {
            switch(Game.gameState) {
            case GameState.Run:
                Game.ctrl.GamePause();
                break;
            case GameState.Pause:
                // The pause view is searched for on each press; if none exists, Escape does
                // nothing in the Pause state.
                PauseView pauseView = FindObjectOfType<PauseView>();

                if(pauseView != null)
                    pauseView.PauseBack();
                break;
            case GameState.Menu: {
                    // At navigation depth 1, Escape asks to quit through the common message popup.
                    // Above depth 2 it steps back one view, so depth 3 opens "..". At depth
                    // exactly 2 it exits to the menu.
                    if (UINavigation.main.depth == 1) {
                        PopWindowMngr.main.ShowComMessage(UIViewId.UICommonMsg, UICommonMsg.UICommonMsgType.QUIT_GAME);
                    }
                        else
                        {
                            if (UINavigation.main.depth > 2) {                              
                                UINavigation.main.Open("..");
                            }
                            else if (UINavigation.main.depth > 1) {
                                Game.ctrl.ExitToMenu();
                            }
                            break;
                        }
                }
                break;
            case GameState.Finish: {
                    // Same back behaviour as in the menu, but there is no quit prompt at depth 1.
                    if (UINavigation.main.depth > 2) {
                        UINavigation.main.Open("..");
                    }
                    else if (UINavigation.main.depth > 1) {
                        Game.ctrl.ExitToMenu();
                    }
                }
                break;
            default:
                break;
            }
        }
    }

    private void OnApplicationPause(bool bPaused) {
        // Only the move to the background is handled: a run in progress is paused, and coming back
        // leaves the game paused.
        if (bPaused) {
            if (Game.gameState == GameState.Run) {
                Game.ctrl.GamePause();
            }
        }
    }

    private void OnOKClick() {
        // The quit prompt's OK handler closes the application; its No handler does nothing.
        Application.Quit();
    }

    private void OnNoClick() { }
}
