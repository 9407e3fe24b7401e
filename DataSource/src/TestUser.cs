/*
 * A component whose only method, Start, has an empty body.
 */
using UnityEngine;

public class TestUser : MonoBehaviour
{
	void Start()
	{
	}
}
