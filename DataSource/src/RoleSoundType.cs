/*
 * Role sound kinds, numbered implicitly from FlySpeaking = 0 to OnBirdSpeaking = 28; most entries
 * are speaking clips, and movement and footstep sounds are grouped near the end.
 */
using UnityEngine;

   public enum RoleSoundType
    {
        FlySpeaking,
        MagSpeaking,
        SmSpeaking,
        SpSpeaking,
        DsSpeaking,
        GunSpeaking,
        SafeSpeaking,
        RobotSpeaking,
        SrunSpeaking,
        SjumpSpeaking,
        SuipianSpeaking,
        RevieFlySpeaking,
        StartFlySpeaking,
        RunFreeSpeaking,
        MoneySpeaking,
        StandFreeSpeaking01,
        StandFreeSpeaking02,
        StandFreeSpeaking03,
        DeadSpeaking01,
        DeadSpeaking02,
        DeadSpeaking03,
        /// <summary>
        /// The run of non-speech sounds starts here, at value 21.
        /// </summary>
        JumpSound,
        DownSound,
        LRmoveSound,
        FootSound01,
        FootSound02,
        FootSound03,
        FootSound04,
        OnBirdSpeaking
    }
