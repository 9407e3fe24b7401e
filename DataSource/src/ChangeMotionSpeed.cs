/*
 * Temporarily shifts a player's run and jump speeds and undoes the shift when the component is
 * destroyed. It is added at runtime and removed either after a timed wait or on the next landing
 * event. Apply runs once, guarded by m_isApply, and leaves forward and up holding the amount
 * actually added so OnDestroy can subtract it.
 */
using System.Collections;
using UnityEngine;

public class ChangeMotionSpeed : UnityEngine.MonoBehaviour
{
    public enum Mode
    {
        Add,
        Set,
    }
    public Player target;
    public Mode mode;
    public float forward;
    public float up;

    private bool m_isApply = false;

    public static ChangeMotionSpeed AddWaitSecond(Player target, float time)
    {
        // Mode, forward and up keep their defaults here, so the caller sets them before Start runs
        // Apply.
        ChangeMotionSpeed script = target.gameObject.AddComponent<ChangeMotionSpeed>();
        script.target = target;
        script.StartCoroutine(script.WaitDestroySelf(time));
        return script;
    }

    public static void AddOnLand(float f, float u, Player target)
    {
        ChangeMotionSpeed script = target.gameObject.AddComponent<ChangeMotionSpeed>();
        script.target = target;
        script.forward = f;
        script.up = u;
        target.terrainGravity.onLand -= script.OnLand;
        target.terrainGravity.onLand += script.OnLand;
        // Applied at once; the later Start call returns early because m_isApply is already set.
        script.Apply();
    }

    void OnLand()
    {
        CreateUtility.Destroy(this);
    }

    System.Collections.IEnumerator WaitDestroySelf(float time)
    {
        yield return new WaitForSeconds(time);
        CreateUtility.Destroy(this);
    }

    void Start()
    {
        Apply();
    }

    public void Apply()
    {
        if(m_isApply)
        {
            return;
        }

        m_isApply = !m_isApply;

        switch(mode)
        {
            case Mode.Add:
                target.motion.speedRun += forward;
                target.motion.speedJump += up;
                break;

            case Mode.Set:
                // Set rewrites forward and up into deltas: speedRun 8 with forward 12 gives
                // speedRun 12 and forward 4, so OnDestroy subtracting 4 restores 8.
                float delta = forward - target.motion.speedRun;
                float deltaUp = up - target.motion.speedJump;
                target.motion.speedRun = forward;
                target.motion.speedJump = up;
                forward = delta;
                up = deltaUp;
                break;
        }
    }

    void OnDestroy()
    {
        target.motion.speedRun -= forward;
        target.motion.speedJump -= up;
        target.terrainGravity.onLand -= OnLand;
    }
}
