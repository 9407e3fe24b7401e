/*
 * Shows a normal or a double-value coin model as a child and swaps it when mode changes. Start
 * takes the mode from GameScore. Update rebuilds the model when mode differs from what was built,
 * using a cooldown shared by all instances so that rebuilds spread over frames. Touching the
 * player broadcasts "Do" and destroys the object.
 */
using UnityEngine;

/// <summary>
/// 双倍金币效果。
/// </summary>
public class DoubleGold : MonoBehaviourEx
{
    public enum Mode
    {
        /// <summary>
        /// 没有内容
        /// </summary>
        None,

        /// <summary>
        /// 普通金币
        /// </summary>
        Normal,

        /// <summary>
        /// 双倍金币显示
        /// </summary>
        Double
    }

    public const float refreshCooldownTime = 1f / 180f;
    public bool refreshNow;

    public Mode mode = Mode.Normal;

    public GameObject normalPrefab;
    public GameObject doublePrefab;
    private Mode m_currentMode;
    /// <summary>
    /// The cooldown is static, and Time.time is fixed within a frame, so only one instance can
    /// rebuild per frame.
    /// </summary>
    private static Cooldown m_refreshCooldown = new Cooldown(refreshCooldownTime);

    public void Double()
    {
        mode = Mode.Double;
    }

    private void Start()
    {
        // m_currentMode starts at None, so Update still builds once unless refreshNow already did.
        mode = (GameScore.IsDoubleGoldMode ? Mode.Double : Mode.Normal);
        if (refreshNow)
        {
            DoRefresh();
        }
    }

    private void Update()
    {
        if (mode != m_currentMode)
        {
            // A failed Lock leaves the mode unbuilt; the check repeats next frame.
            if (m_refreshCooldown.Lock())
            {
                DoRefresh();
            }
        }
    }

    public void OnTriggerEnter(Collider targetPlayer)
    {
        if (targetPlayer.gameObject.CompareTag("Player"))
        {
            // BroadcastMessage reaches components on this object and its children before the
            // destroy.
            transform.BroadcastMessage("Do");
            CreateUtility.Destroy(gameObject);
        }
    }

    private void DoRefresh()
    {
        m_currentMode = mode;
        // Clearing before cloning leaves only the current mode's model; None leaves the object
        // empty.
        transform.Clear();
        switch (mode)
        {
            case Mode.None:
                break;
            case Mode.Double:
                CreateUtility.CloneTo(doublePrefab, transform);
                break;
            case Mode.Normal:
                CreateUtility.CloneTo(normalPrefab, transform);
                break;
        }
    }
}
