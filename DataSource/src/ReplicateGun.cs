/*
 * On trigger contact, stops collisions with the other collider and switches any Gold it touches
 * into double mode.
 */
using UnityEngine;

public class ReplicateGun : MonoBehaviour 
{
    void OnTriggerEnter(Collider target)
    {
        Physics.IgnoreCollision(collider, target);
        if (target.CompareTag("Gold"))
        {
            var script = target.GetComponent<Gold>();
            script.useDoubleMode = true;
        }
    }
}
