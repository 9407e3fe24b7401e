/*
 * Component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class TestDLM : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
