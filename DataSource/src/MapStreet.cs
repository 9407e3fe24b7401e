/*
 * Marker component for street objects; it carries no behaviour.
 */
using UnityEngine;

public class MapStreet : MonoBehaviour 
{
	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
}
