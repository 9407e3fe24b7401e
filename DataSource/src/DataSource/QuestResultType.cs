namespace DataSource
{
    /// <summary>
    /// Run result a QUEST_RUNNING_RESULT quest checks, parsed by name from its second condition1
    /// field.
    /// </summary>
    public enum QuestResultType
    {
        RESULT_NONE = 0,
        RESULT_SCORE,                   //score of the run
        RESULT_DISTANCE,                //distance of the run
        RESULT_MONEY_GAME,              //gold picked up in the run
        RESULT_BEST_SCORE,              //new best score
        RESULT_BEST_DISTANCE,           //new best distance
    }
}
