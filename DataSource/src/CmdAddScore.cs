/*
 * Adds scorePoint, which defaults to 1, to the game score when run.
 */
using UnityEngine;

public class CmdAddScore : CmdBase {
	public int scorePoint = 1;
	
	protected override void OnDo()
    {
        GameScore.AddScore(scorePoint);
	}
}
