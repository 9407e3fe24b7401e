/*
 * Start launches a coroutine that finishes on its first step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestLoadDataTableAsync : MonoBehaviour
{
	void Start()
	{
		StartCoroutine(taskLoad());
	}

	IEnumerator taskLoad()
	{
		yield break;
	}
}
