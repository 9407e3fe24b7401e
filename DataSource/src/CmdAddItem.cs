/*
 * Adds count of item pid to both the user's item manager and the scene bag.
 */
using UnityEngine;
using DataSource.Items;

public class CmdAddItem : CmdBase
{
    public string pid;
    public int count;

    protected override void OnDo()
    {
        var pair = new ItemPair(pid, count);
        User.main.itemMngr.Add(pair);
        Game.main.sceneItemBag.Add(pair);
    }
}
