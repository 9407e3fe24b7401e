namespace DataSource
{
    /// <summary>
    /// What a quest counts, read by name from quest.xml "logictype" (QuestManager.GetQuestValueByType).
    /// </summary>
    public enum QuestLogicType
    {
        /// <summary>
        /// Members are matched by name, so renaming one breaks every quest.xml row that uses the
        /// old name.
        /// </summary>
        QUEST_RUNNING_ROADBLOCK = 0,    //dodges in a run; condition1: scene, dodge id
        QUEST_RUNNING_ITEM,             //items picked up in a run; condition1: scene, pid or QUEST_NO_ITEM
        QUEST_RUNNING_RESULT,           //result of a run; condition1: scene, QuestResultType name
        QUEST_ROLE_LVUP,                //player level up
        QUEST_ADD_FRIEND,               //not counted yet
        QUEST_COST,                     //items spent; condition1: pid
        QUEST_RELIVE,                   //revive in a run
        QUEST_ITEM_LVUP,                //scene item upgraded; condition1: pid, condition2: level
    }
}
