/*
 * Serializable data holding a guide entry's ID, prerequisite ID, GameObject clips, minimum show
 * time and action.
 */
using UnityEngine;
using System;

[Serializable]
public class GuideDefine {
    
    public Action action;
    
    public enum Action {
        GamePause,
        None
    }

    public GuideID id;
    public GuideID premiseId;
    public GameObject[] clips;
    public float minShowtime; //最短展示时间
}
