/*
 * Magnet state that adds no enter or exit behaviour of its own.
 */
using UnityEngine;

public class PlayerStateMag : PlayerStateBase
{    
    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }
}
