/*
 * Trigger box that, once for each collider entering it, adds a dodge for its id after half a
 * second if the game is still running.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DodgeBox : MonoBehaviour
{
    private const float dodgeInterval = 0.5f;
    public string id;

    private void Awake()
    {
        // Forces trigger mode and the "DodgeTest" layer whatever the prefab sets.
        collider.isTrigger = true;
        gameObject.layer = LayerMask.NameToLayer("DodgeTest");
    }

    private void OnTriggerEnter(Collider target)
    {
        // Ignoring the pair keeps the same collider from entering again and counting twice.
        Physics.IgnoreCollision(collider, target);
        if (!string.IsNullOrEmpty(id))
        {
            StartCoroutine(AddDodge());
        }
    }

    private IEnumerator AddDodge()
    {
        // 解决HR-307的bug
        yield return new WaitForSeconds(dodgeInterval);
        // The loop body runs once: it adds the dodge only in GameState.Run, then ends.
        for (;;)
        {
            if (Game.gameState == GameState.Run)
            {
                SingleBehaviour<GameScore>.main.AddDodgeCount(id);
            }
            yield break;
        }
    }
}
