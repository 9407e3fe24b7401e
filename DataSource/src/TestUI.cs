/*
 * Debug controls: Show opens SelectLevel via UINavigation, and each S press adds a
 * CharacterWallowState to the main player.
 */
using UnityEngine;
public class TestUI : MonoBehaviour
{
	void OnGUI()
	{
		GUILayout.Space( 200 );
		if (GUILayout.Button("Show", GUILayout.Width(100)))
		{
			SingleBehaviour<UINavigation>.main.Open( "SelectLevel" );
		}

	}

	void Update()
	{
		if( Input.GetKeyDown( KeyCode.S ) )
		{
			Player.main.gameObject.AddComponent<CharacterWallowState>();
		}
	}
}
