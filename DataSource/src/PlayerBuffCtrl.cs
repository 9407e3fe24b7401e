/*
 * Holds only a BuffId that can be set in the Inspector and has no behaviour of its own.
 */
using UnityEngine;

public class PlayerBuffCtrl : MonoBehaviourEx
{
    public BuffId debugBuffId;
}
