/*
 * Compares the current game score against the configured score with the inherited operator.
 */
using UnityEngine;

public class CheckScore : CheckComputeBase
{
    public int score;

    protected override bool OnCheck()
    {
        if (Compute(op, SingleBehaviour<GameScore>.main.score, score))
        {
            return true;
        }
        return false;
    }
}
