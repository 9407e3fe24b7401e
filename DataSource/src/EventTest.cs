using UnityEngine;

/// <summary>
/// Raises once when Test is set in the inspector, then clears Test, acting as a one-shot trigger.
/// </summary>
public class EventTest : EventBase
{
	public bool Test;
	
	private void Update()
	{
		if(Test){
			Test = !Test;
			Raise();
		}
	}
}
