/*
 * Magnet area: colliders entering it get a FlyToPlayer component if their name holds any filter
 * string, or always when the filter is empty. Update keeps its rotation pinned according to
 * rotateMode.
 */
using System;
using UnityEngine;

public class EffectMag : MonoBehaviour
{
    public enum RotateMode
    {
        None,
        World,
        Local,
        MainPlayer
    }

    public RotateMode rotateMode;
    public string[] filter;
    public float flyToPlayerTime = 0.5f;

    private void AddFly(GameObject target)
    {
        target.AddComponent<FlyToPlayer>().flyToPlayerTime = flyToPlayerTime;
    }

    private void OnTriggerEnter(Collider targetCollider)
    {
        if (filter.Length == 0 || Find(targetCollider.name))
        {
            AddFly(targetCollider.gameObject);
        }
        // Ignores the pair after the first contact, so a collider gets one FlyToPlayer even if it
        // stays or re-enters.
        Physics.IgnoreCollision(collider, targetCollider, true);
    }

    private bool Find(string key)
    {
        for (int i = 0; i < filter.Length; ++i)
        {
            // Substring test: a filter entry "Coin" matches a collider named "GoldCoin01".
            if (key.Contains(filter[i]))
            {
                return true;
            }
        }
        return false;
    }

    private void Update()
    {
        // None leaves the rotation alone.
        switch (rotateMode)
        {
            case RotateMode.Local:
                transform.localRotation = Quaternion.identity;
                break;
            case RotateMode.MainPlayer:
                transform.rotation = Player.main.transform.rotation;
                break;
            case RotateMode.World:
                transform.rotation = Quaternion.identity;
                break;
        }
    }
}
