/*
 * Crawl state for the player, plus a serializable holder for a capsule collider's height, radius
 * and center. Enabling starts a timer, switches to the crawl body, broadcasts ForceDown through
 * the player's hierarchy and plays the crawl animation. After time seconds, the player returns to
 * running if still crawling. Disabling stops the timer, plays the run animation and drops the
 * crawl body.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CharacterControllerSetting
{
    public Vector3 center = Vector3.zero;
    public float height = 1.5f;
    public float radius = 0.5f;

    /// <summary>
    /// Backup copies the player's capsule values into this object and Restore writes them back;
    /// both need a CapsuleCollider on the player object.
    /// </summary>
    public void Backup(Player player)
    {
        CapsuleCollider cc = player.GetComponent<CapsuleCollider>();
        this.height = cc.height;
        this.radius = cc.radius;
        this.center = cc.center;
    }
    public void Restore(Player player)
    {
        CapsuleCollider cc = player.GetComponent<CapsuleCollider>();
        cc.height = this.height;
        cc.center = this.center;
        cc.radius = this.radius;
    }
}
public class PlayerStateWallow : PlayerStateBase
{
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(time);
        // The check leaves the state alone if another state took over during the wait.
        if (player.state == RoleState.Wallow)
        {
            player.state = RoleState.Run;
        }
    }
    public float time = 1f;

    /// <summary>
    /// 进入时的碰撞体设定
    /// </summary>
    public CharacterControllerSetting setting = new CharacterControllerSetting();

    /// <summary>
    /// 用于退出时的设定(原始)
    /// </summary>
    private CharacterControllerSetting m_origion = new CharacterControllerSetting();

    /// <summary>
    /// Restarts the timer in full. With time 1, re-entering 0.7 seconds in gives another whole
    /// second instead of the remaining 0.3.
    /// </summary>
    public void ReEnter()
    {
        // Stops the running timer first so two timers never run at once.
        StopAllCoroutines();
        OnEnable();
    }

    protected override void OnEnable()
    {
        StartCoroutine(Wait());
        // 启用障碍体
        player.useWallowBody = true;

        // 压下
        player.gameObject.BroadcastMessage("ForceDown", SendMessageOptions.DontRequireReceiver);

        // 播放匍匐动画
        player.animCtrl.state = AnimStateID.Wallow;
    }

    protected override void OnDisable()
    {
        StopAllCoroutines();

        // 播放跑步动画
        player.animCtrl.state = AnimStateID.Run;

        // 禁用障碍体
        player.useWallowBody = false;
    }
}
