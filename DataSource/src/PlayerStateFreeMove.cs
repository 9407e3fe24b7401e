/*
 * While enabled, overrides the main player's animation with the cat's custom path animation when
 * one exists. Disabling clears the override.
 */
using UnityEngine;

public class PlayerStateFreeMove : MonoBehaviour
{
    void OnEnable()
    {
        if (null != SingleBehaviour<Cat>.main.customPath)
        {
            Player.main.animCtrl.overrideState = SingleBehaviour<Cat>.main.customPath.anim;
        }
    }

    void OnDisable()
    {
        Player.main.animCtrl.overrideState = AnimStateID.None;
    }
}
