/*
 * Start copies three LocalData values, keyed UI, UI2 and UI3, into inspector fields. Update writes
 * the fields back every frame, so inspector edits reach the LocalData setters.
 */
using UnityEngine;

public class TestLocalData:MonoBehaviour
{
	public int intValue;
	public float floatValue;
	public string stringValue = string.Empty;

	LocalData intData = new LocalData(TestLocalDataEnum.UI);
	LocalData floatData = new LocalData(TestLocalDataEnum.UI2);
	LocalData stringData = new LocalData(TestLocalDataEnum.UI3);

	void Start()
	{
		intValue = intData.GetInt();
		floatValue = floatData.GetFloat();
		stringValue = stringData.GetString();
	}

	void Update()
	{
		intData.SetInt(intValue);
		floatData.SetFloat(floatValue);
		stringData.SetString(stringValue);
	}
}
