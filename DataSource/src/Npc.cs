/*
 * Holds an NPC's motion type and its move speed. Changing the type destroys every `NpcTaskMove`
 * component on the object and adds the one for the new type; only Random adds a component. The
 * animation helpers forward to the first child `AnimatorController` and do nothing when none is
 * found.
 */
using UnityEngine;

public class Npc : MonoBehaviour
{
    [HideInInspector][SerializeField]
    NpcMotionType m_motionType;

    public NpcMotionType motionType
    {
        get
        {
            return m_motionType;
        }
        set
        {
            // Assigning the current type again does nothing, so existing move components survive.
            if (m_motionType != value)
            {
                // Old move components are cleared before the new type is stored, and `AddMotion`
                // reads the stored value.
                ClearMotion();
                m_motionType = value;
                AddMotion();
            }
        }
    }

    public void LockAt(Vector3 forward , Vector3 upward)
    {
        transform.rotation = Quaternion.LookRotation(forward,upward);
    }

    public void AnimRun()
    {
        if (null != animCtrl)
        {
            animCtrl.state = AnimStateID.Run;
        }
    }
    public void AnimStop()
    {
        if (null != animCtrl)
        {
            animCtrl.state = AnimStateID.Stand;
        }
    }

    void ClearMotion()
    {
        var list = GetComponents<NpcTaskMove>();
        for (int i = 0; i < list.Length; ++i)
        {
            CreateUtility.Destroy(list[i]);
        }
    }

    void AddMotion()
    {
        switch (motionType)
        {
            case NpcMotionType.Random:
                {
                    gameObject.AddComponent<NpcTaskRandomMove>();
                }
                break;
        }
    }

    AnimatorController m_animCtrl;
    public AnimatorController animCtrl
    {
        get
        {
            if (null == m_animCtrl)
            {
                // On a miss the field stays null, so the child query runs again on every later
                // access.
                var list = ExtendTransformClear.QueryComponentsInChild<AnimatorController>(transform);
                if (0 < list.Length)
                {
                    m_animCtrl = list[0];
                }
            }
            return m_animCtrl;
        }
    }




    public float speed = 5;

}
