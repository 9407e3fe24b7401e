/*
 * Declares an empty component with no members.
 */
using UnityEngine;

public class TestNavigation : MonoBehaviour
{
}
