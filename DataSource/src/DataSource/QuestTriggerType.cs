namespace DataSource
{
    /// <summary>
    /// How a quest is offered, read by name from quest.xml "triggertype".
    /// </summary>
    public enum QuestTriggerType
    {
        QUEST_TRIGGER_NULL = 0,         //drawn by weight, offered once
        QUEST_TRIGGER_ONCE,             //drawn by weight, offered again after it is replaced
        QUEST_TRIGGER_CERTAIN,          //offered first in table order, offered once
    }
}
