/*
 * Checks a guide step by id, either once on Start, every frame in Update, or only when triggered.
 */
using UnityEngine;

public class CmdGuideCheck : CmdBase
{
    public GuideID id;

    public bool stopOnSelfDestroy = true;

    public enum AutoMode
    {
        None,
        Start,
        Update,
    }
    public AutoMode autoDo = AutoMode.Start;

    void Start()
    {
        if (autoDo == AutoMode.Start) Do();
    }

    void Update()
    {
        if (autoDo == AutoMode.Update) Do();
    }

    void OnDestroy()
    {
        // On destruction, asks the guide controller to stop this id on the next frame.
        if(stopOnSelfDestroy) GuideCtrl.StopOnNextFrame(id);
    }

    protected override void OnDo()
    {
        GuideCtrl.Check(id);
    }
}
