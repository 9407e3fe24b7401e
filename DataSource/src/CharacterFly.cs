/*
 * Holds the main player in the Fly state for as long as this component exists, then sets it back
 * to Run.
 */
using UnityEngine;

public class CharacterFly : MonoBehaviour
{
    void Start()
    {
        Player.main.state = RoleState.Fly;
    }

    void OnDestroy()
    {
        Player.main.state = RoleState.Run;
    }
}
