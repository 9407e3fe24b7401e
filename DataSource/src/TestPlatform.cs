/*
 * Destroys its own GameObject at start whenever a Game object exists in the scene.
 */
using UnityEngine;

public class TestPlatform : MonoBehaviour
{
	void Start()
	{
		//如果有Game类,证明从Game加载了这个脚本。
		Game game = GameObject.FindObjectOfType<Game>();
		if( null != game )
		{
			Destroy( gameObject );
		}
	}
}
