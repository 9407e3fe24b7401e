/*
 * Holds references to the current tips object and its active view, with no logic of its own.
 */
using UnityEngine;

    public class BeginnerTipsMngr : MonoBehaviour
    {
        public BeginnerTips currentTips;
        public BeginnerTipsView currentTipsView;
    }
