/*
 * Passes only when each listed guide's record state matches its expected hasRecord flag; an empty
 * pairs array passes.
 */
using UnityEngine;

public class CheckGuideId : CheckBase
{
    [System.Serializable]
    public class Pair
    {
        public GuideID guideId;
        public bool hasRecord;
    }

    public Pair[] pairs;

    protected override bool OnCheck()
    {
        for (int i = 0; i < pairs.Length; ++i)
        {
            if (GuideCtrl.HasRecord(pairs[i].guideId) != pairs[i].hasRecord) 
                return false;
        }
        return true;
    }
}
