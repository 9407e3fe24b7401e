/*
 * Destroys touched objects when they pass three filters: not tagged Player, name containing an
 * entry of nameFliter or the list is empty, and layer in destroyLayers. Each destroyed target
 * spawns an optional effect moved onto the cat's spline and adds crashWallRewardScore. Subclasses
 * can override the check and the destroy step.
 */
using UnityEngine;

public class RobotCrash : MonoBehaviour 
{
    public int crashWallRewardScore;

    public string[] nameFliter;
    public LayerMask destroyLayers;
    public GameObject effectPrefab;

    protected virtual bool CheckTarget(Collider target)
    {
        if (!CheckByTag(target) || !CheckByName(target) || !CheckByLayer(target))
            return false;

        return true;
    }

    bool CheckByLayer(Collider target)
    {
        // Example: layer 8 becomes bit 256, and the target passes only if that bit is set in the
        // mask.
        int layer = 1 << target.gameObject.layer;
        if (0 == (destroyLayers & layer))
            return false;

        return true;
    }

    bool CheckByTag(Collider target)
    {
        if (target.CompareTag("Player"))
            return false;

        return true;
    }

    bool CheckByName(Collider target)
    {
        if (nameFliter.Length == 0)
            return true;

        for (int i = 0; i < nameFliter.Length; i++)
        {
            if (target.name.Contains(nameFliter[i]))
                return true;
        }

        return false;
    }

    protected virtual void OnDestroyTarget(Collider collider)
    {
        if (null != effectPrefab)
        {
            // Cloned under the target to take its place, then reparented so it survives the
            // target's destruction.
            var clone = CreateUtility.CloneTo(effectPrefab, collider.transform);
            clone.transform.parent = SingleBehaviour<Cat>.main.spline.transform;
        }

        this.Reward(collider);
        CreateUtility.Destroy(collider.gameObject);
    }


    void Reward(Collider collider)
    {
        GameScore.AddScore(crashWallRewardScore);         
    }

    void OnTriggerEnter(Collider collider)
    {
        if(!CheckTarget(collider))
            return;

        OnDestroyTarget(collider);
    }

    void OnCollisionEnter(Collision collision)
    {
        // Solid collisions go through the same check and destroy path as triggers.
        this.OnTriggerEnter(collision.collider);
    }
}
