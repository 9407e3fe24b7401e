/*
 * Start-of-flight state that inherits flight behaviour from PlayerStateFly without changes.
 */
using UnityEngine;

public class PlayerStateStartFly : PlayerStateFly
{
}
