/*
 * NPC motion kinds; None is 0, so an unset value reads as None.
 */
using System;
using UnityEngine;

    public enum NpcMotionType
    {
        None = 0,
        Random=1,
    }
