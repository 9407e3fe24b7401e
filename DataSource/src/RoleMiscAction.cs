/*
 * Plays random idle actions. A countdown starts from a random delay between intervalMin and
 * intervalMax. When it runs out, a new delay is drawn, and the first group whose state matches the
 * controller's current animation plays one of its actions chosen by weight. Any user input
 * reported through CharacterMotion.onUserOperate resets the countdown to the current delay.
 */
using UnityEngine;

public class RoleMiscAction : MonoBehaviour
{
    [System.Serializable]
    public class Group
    {
        public AnimStateID state;
        public MiscAction[] miscActions;

        /// <summary>
        /// Built on the first pick and then cached, so later edits to miscActions do not reach it.
        /// </summary>
        PowerRandom m_miscActionRandom;

        public void Play(AnimatorController ctrl)
        {
            // An empty action list or a missing controller plays nothing.
            if (0 < miscActions.Length && null != ctrl)
            {
                AnimActionID act= GetRandom().act;
                ctrl.PlayAction(act);
            }
        }

        MiscAction GetRandom()
        {
            if (m_miscActionRandom == null)
            {
                // Each action's power is the weight handed to the random picker.
                m_miscActionRandom = PowerRandom.Create(miscActions, delegate(MiscAction action) { return action.power; });
            }
            return miscActions[m_miscActionRandom.RandomNextIndex()];
        }
    }

    [System.Serializable]
    public class MiscAction
    {
        public AnimActionID act;
        public float power = 1.0f;
    }

    public Group[] groups;

    public float intervalMin = 1;
    public float intervalMax = 1;

    [HideInInspector]
    public float delay;
    [HideInInspector]
    public float wait;

    private AnimatorController m_animCtrl;

    AnimatorController animCtrl
    {
        get
        {
            if (null == m_animCtrl)
            {
                m_animCtrl = GetComponentInChildren<AnimatorController>();
            }
            return m_animCtrl;
        }
    }

    public void Play()
    {
        foreach (Group g in groups)
        {
            // Only the first group matching the current state plays; break skips the rest.
            if (g.state == animCtrl.state)
            {
				g.Play(animCtrl);
                break;
            }
        }        
    }

    void Start()
    {
        // The event is static, so OnDestroy removes this handler to stop calls to a destroyed
        // component.
        CharacterMotion.onUserOperate += OnUserOperate;

        CalcNextTiming();
    }
    void OnDestroy()
    {
        CharacterMotion.onUserOperate -= OnUserOperate;
    }
    void Update()
    {
        wait -= Time.deltaTime;

        if (0 >= wait)
        {
            CalcNextTiming();

            Play();
        }
    }
    private void OnUserOperate()
    {
        // Input postpones the next action by the same delay; it does not draw a new random one.
        wait = delay;
    }

    void CalcNextTiming()
    {
        // With the default bounds of 1 and 1, every interval is exactly one second.
        delay = Random.Range(intervalMin, intervalMax);
        wait = delay;
    }
}
