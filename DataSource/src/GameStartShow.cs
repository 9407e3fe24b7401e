/*
 * Do starts a coroutine that waits the configured number of seconds and then switches the game to
 * running through Game.ctrl.GameRun.
 */
using System.Collections;
using UnityEngine;

public class GameStartShow : MonoBehaviour
{
    public float time = 3;	
	
	/// <summary>  
	///  执行游戏开始的g镜头动画
	/// </summary>  
	public void Do(){
		StartCoroutine( StartShow());
	}

    private IEnumerator StartShow()
    {        
        yield return new WaitForSeconds(time);		
		Game.ctrl.GameRun();
	}
	
}
