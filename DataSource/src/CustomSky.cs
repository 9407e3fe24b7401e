using UnityEngine;

/// <summary>
/// Update is empty and does nothing each frame.
/// </summary>
public class CustomSky : MonoBehaviour 
{
	// Update is called once per frame
	void Update () 
	{
	
	}
}
