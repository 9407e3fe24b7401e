/*
 * UI view layers: Main 0, Bottom 1, Top 2, so an unset value reads as Main.
 */
using UnityEngine;

 public enum UIViewLayerId {
        Main = 0,
        Bottom = 1,
        Top = 2,
    }
