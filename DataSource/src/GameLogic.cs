/*
 * Prices the next revive in diamonds. It is free while the revives used are below the player's
 * FREE_RELIVE_COUNT effect value; otherwise it grows as 2^(n+1) − (n+1), times 10, and is capped
 * at 2048.
 */
using UnityEngine;
using DataSource;
using DataSource.Items;

public static class GameLogic
{
    public static ItemPair GetCurrentRisingConsume()
    {
        int risingCount = SingleBehaviour<GameScore>.main.currentRisingCount;
        int freeRisingCount = (int)User.main.snapshot.Get(EffectType.FREE_RELIVE_COUNT);

        if (risingCount < freeRisingCount)
        {
            return new ItemPair("Money_Diamond", 0);
        }

        // With n revives used: n=0 → (2−1)·10 = 10, n=2 → (8−3)·10 = 50, n=7 → (256−8)·10 = 2480 →
        // capped to 2048.
        int i = (int)Mathf.Pow(2, risingCount + 1);
        int consume = Mathf.Min(2048, (i - (risingCount + 1)) * 10);
        return new ItemPair("Money_Diamond", consume);        
    }
}
