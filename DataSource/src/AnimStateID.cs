/*
 * Animation states with explicit values; the five Die states are negative (-1 to -5), and None is
 * 100.
 */
using UnityEngine;

public enum AnimStateID {
    Run = 0,
    Floating  = 2,
    Wallow  = 3,
    Slip = 4,
    Jump1 = 5,
    Jump2 = 6,
    Carrier = 10,

    Die1 = -1,
    Die2 = -2,
    Die3 = -3,
    Die4 = -4,
    Die5 = -5,

    Stand = 20,
    StartFly = 21,
    Shot = 22,
    AutoFly = 23,
    None = 100,
}
