/*
 * Builds a target and an event object, both inactive, wires a guide check and a set-active command
 * onto the event, activates it and runs two frames.
 */
using UnityEngine;
using Xunit;

public class EngineTests
{
    // An Event* raises Do on its object only when every Check* there passes.
    [Theory]
    [InlineData(false, true)]
    [InlineData(true, false)]
    public void EventStartRunsCommandsOnlyWhenTheCheckPasses(bool needsRecord, bool runs)
    {
        World.Reset();
        GameObject target = new GameObject("target");
        // The target starts inactive, so the final assertion shows whether the command switched it
        // on.
        target.SetActive(false);
        GameObject go = new GameObject("event");
        // The event object stays inactive until every component is added, so they all start
        // together.
        go.SetActive(false);
        CheckGuideId check = go.AddComponent<CheckGuideId>();
        check.pairs = new[] { new CheckGuideId.Pair { guideId = GuideID.Fly, hasRecord = needsRecord } };
        go.AddComponent<CmdSetActive>().target = target;
        go.AddComponent<EventStart>();
        go.SetActive(true);

        PlayerLoop.RunFrames(2);

        Assert.Equal(runs, target.activeSelf);
    }
}
