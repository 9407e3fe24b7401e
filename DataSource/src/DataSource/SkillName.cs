namespace DataSource
{
    /// <summary>
    /// Skill, read by name from skill.xml "skilleffect". SkillMngr.Cast sends "Do" to its child
    /// object of the same name, so each name is also the name of that child.
    /// </summary>
    public enum SkillName
    {
        None = 0,                   //no skill (Item.skillEffect)
        Rush = 1,                   //dash at the start of a run (CmdPlayerRush, buff "Rush")
        DoubleGold = 2,             //double gold for the run (CmdDoubleMoney)
    }
}
