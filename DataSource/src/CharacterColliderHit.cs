/*
 * Puts `Collision` and `ControllerColliderHit` behind one `IPlayerCollisionTouch` interface so
 * wall handling works for both physics paths. Hits on the Wall layer go to `HitWall`, and any
 * other layer raises `OnLand`. With the player's shield logic active, the wall object is destroyed
 * instead. Otherwise the motion is landed and a frontal hit is reported to the player unless it
 * has already failed.
 */
using UnityEngine;
using System;

public class PlayerCollisionTouchCollision : IPlayerCollisionTouch
{
    Collision m_collision = null;
    public PlayerCollisionTouchCollision(Collision collision)
    {
        m_collision = collision;
    }
    public Vector3 normal
    {
        get
        {
            ContactPoint[] list = m_collision.contacts;
            // A collision with no contacts yields a zero normal, which gives an angle of 0 and so
            // never counts as a frontal hit.
            if (0 < list.Length)
            {
                return list[0].normal;
            }
            return Vector3.zero;
        }
    }

    public GameObject gameObject
    {
        get
        {
            return m_collision.gameObject;
        }
    }
}
public class PlayerCollisionTouchControllerColliderHit : IPlayerCollisionTouch
{
    ControllerColliderHit m_hit = null;
    public PlayerCollisionTouchControllerColliderHit(ControllerColliderHit collision)
    {
        m_hit = collision;
    }

    public Vector3 normal
    {
        get
        {
            return m_hit.normal;
        }
    }

    public GameObject gameObject
    {
        get
        {
            return m_hit.gameObject;
        }
    }
}
public class CharacterColliderHit : MonoBehaviour
{
    Player m_player;

    public event Action OnLand;

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (hit.gameObject.layer == (int)Layer.Wall)
        {
            HitWall(new PlayerCollisionTouchControllerColliderHit(hit));
        }
        else
        {
            if (OnLand != null)
            {
                OnLand();
            }
        }
    }

    void OnCollisionEnter(Collision hit)
    {
        if (hit.gameObject.layer == (int)Layer.Wall)
        {
            HitWall(new PlayerCollisionTouchCollision(hit));
        }
        else
        {
            if (OnLand != null)
            {
                OnLand();
            }
        }
    }

    void HitWall(IPlayerCollisionTouch hit)
    {
        if (player.LogicShiled())
        {
            Debug.Log("临时摧毁目标:" + hit.gameObject.name);
            CreateUtility.Destroy(hit.gameObject);
            return;
        }

        // Dot of two unit vectors is the cosine of the angle between them. A wall facing straight
        // back at the player gives 1.
        float angle = Vector3.Dot(-transform.forward, hit.normal);
        OnHitWall(hit, angle);
    }

    void OnHitWall(IPlayerCollisionTouch hit, float angle)
    {
        // Landing happens for every wall hit, frontal or not.
        player.motion.OnLand();
        if (TestFrontHit(angle) && player.state != RoleState.Fail)
        {
            player.OnHitWall(hit.gameObject);
        }
    }

    static bool TestFrontHit(float angle)
    {
        // A cosine above 0.5 means the wall normal is within 60 degrees of the player's backward
        // direction.
        return 0.5f < angle;
    }
    Player player
    {
        get
        {
            if (null == m_player)
            {
                // Lookup is cached after the first non-null result.
                m_player = GetComponent<Player>();
            }
            return m_player;
        }
    }
}
