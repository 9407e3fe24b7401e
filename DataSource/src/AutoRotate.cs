/*
 * Copies the target transform's rotation onto this object every frame, leaving position untouched.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviourEx 
{
    public Transform target;

    protected void Update()
    {
        transform.rotation = target.rotation;
    }
}
