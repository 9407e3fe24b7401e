namespace DataSource
{
    /// <summary>
    /// When a skill is offered, read by name from skill.xml "type".
    /// </summary>
    public enum SkillType
    {
        Begin = 0,                  //bought before the run (ItemSelectView)
    }
}
