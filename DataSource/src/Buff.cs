/*
 * Unity component that exposes a public array of ChildObjectId entries.
 */
using UnityEngine;

public class Buff : MonoBehaviour
{
    public ChildObjectId[] addChildObjects;

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }
}
