/*
 * Buff ids with explicit values; None is 0, so an unset BuffId reads as None.
 */
using UnityEngine;

public enum BuffId
{
    None = 0,
    Mag = 1,
    Test2 = 2,
    Test3 = 3,
}
