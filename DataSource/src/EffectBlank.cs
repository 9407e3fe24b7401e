/*
 * While enabled, toggles the player's visibility every `interval` seconds. Disabling stops the
 * blinking and leaves the player visible.
 */
using UnityEngine;
using System.Collections;

public class EffectBlank : MonoBehaviour
{

    public float interval = 0.1f;

    void OnEnable()
    {
        StartCoroutine(blink());
    }

    void OnDisable()
    {
        StopAllCoroutines();
        // Blinking may stop mid-cycle while hidden, so visibility is forced back on.
        player.show = true;
    }

    IEnumerator blink()
    {
        while (true)
        {
            yield return new WaitForSeconds(interval);
            player.show = !player.show;
        }
    }

    Player m_player;
    Player player
    {
        get
        {
            if (null == m_player)
            {
                // Cached after the first non-null result of the upward search from this transform.
                m_player = AddonTransformGetComponentUpward.GetComponentUpward<Player>(transform);
            }
            return m_player;
        }
    }
}
