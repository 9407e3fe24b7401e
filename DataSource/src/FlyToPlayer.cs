/*
 * Pulls this object toward the main player each frame with a lerp fraction that ramps from 0 to 1
 * over flyToPlayerTime seconds.
 */
using UnityEngine;

public class FlyToPlayer : MonoBehaviour 
{
	public float flyToPlayerTime = 0.5f;

    private float m_startTime;
    private Transform m_player;
    private Transform m_self;

    void Start()
    {
        m_startTime = Time.time;
        m_player = Player.main.transform;
        m_self = transform;
    }

    void Update()
    {
        // Each frame covers a growing share of the remaining gap; once t reaches 1 the object sits
        // on the player.
        float t = Mathf.Clamp( (Time.time - m_startTime) / flyToPlayerTime, 0, 1);
        m_self.position = Vector3.Lerp(m_self.position, m_player.position, t);
    }
}
