/*
 * Shows the clips of the guide whose id is set, one at a time, as children of this object. Setting
 * a different id ends the current guide: it resumes the game if that guide's define paused it and
 * clears the children. It then starts the new guide from its first clip, pausing if required. Next
 * swaps in the following clip and returns false when no guide is set or the clips run out.
 */
using UnityEngine;

public class GuideActivate : MonoBehaviour
{
    public GuideLibrary library;

	[SerializeField]
    private GuideID m_id;
    public GuideID id
    {
        get { return m_id; }
        set
        {
            if (m_id != value)
            {
                SetID(value);
            }
        }
    }

    [SerializeField]
    private bool m_debugSetId = false;
    private GuideID m_debugId;

    [SerializeField]
    private int m_nextClipIndex = 0;

    private float m_lockedEndTime = 0f;

    public bool Next()
    {
        // 1.锁定时间
        if(Time.realtimeSinceStartup < m_lockedEndTime)
        {
            return true;
        }

        if (hasGuide)
        {
            // 2. 清理子对象
            ExtendTransformClear.Clear(this.transform);

            // 3. 下一个Clip
            var define = currentDefine;
            if (0 <= m_nextClipIndex && m_nextClipIndex < define.clips.Length)
            {
                CreateUtility.CloneTo(define.clips[m_nextClipIndex++], this.transform);
                // The lock restarts with each clip shown.
                m_lockedEndTime = Time.realtimeSinceStartup + define.minShowtime;
                return true;
            }
        }

        return false;
    }

    private GuideDefine currentDefine
    {
        get
        {
            return library.Find(id);
        }
    }

    public bool hasGuide
    {
        get { return id != GuideID.None; }
    }

    private void SetID(GuideID id)
    {
        if (hasGuide)
        {
            // 3. 恢复游戏
            var define = currentDefine;
            if (define.action == GuideDefine.Action.GamePause)
            {
                GuideCtrl.PauseCtrl.Resume();
            }

            m_nextClipIndex = 0;

            // 2. 清理子对象
            ExtendTransformClear.Clear(this.transform);
        }

        // set
        m_id = id;

        // id != none
        if (hasGuide)
        {
            // 1. 下一个
            m_nextClipIndex = 0;
            Next();

            // 2. 暂停游戏
            var define = currentDefine;
            if (define.action == GuideDefine.Action.GamePause)
            {
                GuideCtrl.PauseCtrl.Pause();
            }            
        }
    }

    void Update()
    {
        if (m_debugSetId)
        {
            m_debugSetId = !m_debugSetId;
            // This calls SetID directly, skipping the setter's equality check, so setting the
            // current id again restarts the guide.
            SetID(m_debugId);
        }
    }    
}
