/*
 * Keeps the main player invisible for as long as a child object carrying this component exists;
 * Invisible creates that child with a DestroySelfInterval of the given time, and destroying the
 * child ends the invisibility.
 */
using UnityEngine;

public class PlayerInvisible : MonoBehaviour
{
    public GameObject target;

    static void Invisible(GameObject targetPlayer, float time)
    {
        var obj = MountUtility.CreateEmptyChild(targetPlayer.transform);
        obj.name = "Invisible";
        var ei = obj.AddComponent<PlayerInvisible>();
        ei.target = targetPlayer;
        obj.AddComponent<EffectBlank>();
        var autoDestroy = obj.AddComponent<DestroySelfInterval>();
        autoDestroy.time = time;
    }

    private void Start()
    {
        Player.main.invisible = true;
    }

    void OnDestroy()
    {
        Player.main.invisible = false;
    }
}
