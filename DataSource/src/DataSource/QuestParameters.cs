namespace DataSource
{
    /// <summary>
    /// Wildcards in quest and achievement conditions; compared by name (ToString) with the table
    /// text.
    /// </summary>
    public enum QuestParameters
    {
        QUEST_ALL_SCENES = 0,           //any scene
        QUEST_ALL_SCENEITEM,            //any scene item
        QUEST_NO_ITEM,                  //a run without scene items
    }
}
