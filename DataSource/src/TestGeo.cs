/*
 * Component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class TestGeo : MonoBehaviour
{
	void Start()
	{
	}

	void Update()
	{
	}
}
