/*
 * Jump state that adds no enter or exit behaviour of its own.
 */
using UnityEngine;

public class PlayerStateJump : PlayerStateBase
{    
    protected override void OnEnable()
    {
    }

    protected override void OnDisable()
    {
    }
}
