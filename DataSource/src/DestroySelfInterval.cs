/*
 * Waits time seconds after start, then passes its game object to CreateUtility.Destroy.
 */
using UnityEngine;
using System.Collections;

public class DestroySelfInterval : MonoBehaviour 
{
	public float time = 1;

	IEnumerator Start()
	{
		yield return new WaitForSeconds(time);
		CreateUtility.Destroy (gameObject);
	}
}
