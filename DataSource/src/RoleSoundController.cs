/*
 * Plays role sound effects by type. Play takes the first table node of that type and plays its
 * current clip at the role's position, scaled by the global action volume and the node's volume,
 * then blocks all role sounds for that node's cooldown. Calls are dropped while role sound is
 * disabled, while blocked, or while global sound is off. A type with no node logs a warning. Each
 * node steps through its clips forward in Order mode and backward otherwise.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RoleSoundController : MonoBehaviourEx
{
    [System.Serializable]
    /// <summary>
    /// 独立角色声音
    /// </summary>
    public class Node
    {
        public enum Mode
        {
            Order,
            Random
        }
        public float cooldown = 0.0f;

        /// <summary>
        /// 音效类型
        /// </summary>
        public RoleSoundType type;

        /// <summary>
        /// 随机列表
        /// </summary>
        public Mode mode;

        /// <summary>
        /// 声效表
        /// </summary>
        public AudioClip[] clips;

        /// <summary>
        /// 索引
        /// </summary>
        private int m_index;
    	
    	/// <summary>
    	/// 播放受到非,受到陷阱通知 等 声音
    	/// </summary>
        public float volume=1.0f;
    	public void Play(Transform target)
        {
            if (0 < clips.Length)
            {
                // The index starts at 0. A null clip is skipped, but the index still advances.
                AudioClip clip = clips[m_index];
                if (null != clip)
                {
					// PlayClipAtPoint plays the clip from a temporary audio source placed at the
					// target's position.
					AudioSource.PlayClipAtPoint(clip, target.position, AudioMngr.actionSoundVolume*volume);
                }

                if (Mode.Order == mode)
                {
                    // With 3 clips, Order mode plays 0, 1, 2, 0 and so on.
                    m_index = (m_index + 1) % clips.Length;
                }
                else
                {
                    // Adding Length-1 modulo Length steps back by one, so with 3 clips the order
                    // is 0, 2, 1, 0.
                    m_index = (m_index + (clips.Length - 1)) % clips.Length;
                }
            }
        }
    }

    /// <summary>
    /// 声音表
    /// </summary>
    public Node[] soundTable;

    void Start()
    {
    }

    /// <summary>
    /// 角色的声音是否启用
    /// </summary>
    public bool m_enableSound=true;

    /// <summary>
    /// 解锁时间
    /// </summary>
    private float m_unlockTime;

    public void Play(RoleSoundType type)
    {
        if (!enableSound)
        {
            return;
        }

        if (Time.time < m_unlockTime)
        {
            return;
        }


        if (AudioMngr.enableSound)
        {
            foreach (Node n in this.soundTable)
            {
                if (n.type == type)
                {
                    n.Play(transform);
                    // The cooldown covers the whole controller. A cooldown of 2 set at time 5
                    // blocks every type until time 7.
                    m_unlockTime = Time.time + n.cooldown;
                    return;
                }
            }

            Debug.LogWarning("找不到角色音效:" + type.ToString());
        }
    }

	/// <summary>
    /// 角色的声音是否启用
    /// </summary>
    public bool enableSound {

        get
        {
            return m_enableSound;
        }
        set
        {
            if (m_enableSound != value)
            {
                m_enableSound = value;
            }
        }
    }
}
