/*
 * Guide step ids; after Slip = 2, the values continue implicitly from Welcome = 3.
 */
using UnityEngine;

public enum GuideID
{
    None = 0,
    Fly = 1,
    Slip = 2,
    Welcome,
    LevelUp,
    PassQuest,
    MoveLeft,
    MoveRight,
    MoveJump,
    MoveWallow,
    Rising,
    ItemUpgrade,
    ItemUpgrade2, 
}
