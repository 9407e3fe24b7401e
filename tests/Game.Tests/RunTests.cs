using System;
using System.IO;
using System.Linq;
using DataSource;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Jobs D1–D12: the run, from the home view's start button to the summary, in the world of
/// RunWorld; then the rules they rest on.
/// </summary>
public class RunTests
{
    /// <summary>
    /// Frames of game time until done() holds; game time runs ahead of the wall clock.
    /// </summary>
    static bool Until(Func<bool> done, float seconds = 10)
    {
        for (float t = 0; t < seconds && !done(); t += 1f / 60)
        {
            PlayerLoop.Frame(1f / 60);
        }
        return done();
    }

    static T Find<T>() where T : Object
    {
        return Object.FindObjectOfType<T>();
    }

    /// <summary>
    /// A new user in the menu: the level loaded and the home view up. The log starts here.
    /// </summary>
    static void Menu()
    {
        World.Reset();
        RunWorld.Build();
        Assert.True(Until(() => LevelMngr.loaded && null != Find<MainPropertyView>() && RoleState.Stand == Player.main.state));
        World.log.GetStringBuilder().Clear();
    }

    /// <summary>
    /// The home view's start button, as the player presses it.
    /// </summary>
    static void Run()
    {
        Menu();
        Find<MainPropertyView>().OnStartRun();
        Assert.True(Until(() => Game.gameState == GameState.Run));
    }

    /// <summary>
    /// Nothing on the way threw (the engine logs what a script throws and goes on).
    /// </summary>
    static void NoExceptions()
    {
        File.WriteAllText("/tmp/i9log.txt", World.log.ToString());
        Assert.DoesNotContain("Exception", World.log.ToString());
    }

    static int Count(string pid)
    {
        return User.main.itemMngr.Count(pid);
    }

    [Fact]
    public void D1_StartButtonRunsTheLoadedLevelWithTheClockGoing()
    {
        Menu();
        Find<MainPropertyView>().OnStartRun();
        Assert.True(Until(() => Game.gameState == GameState.Run));

        Assert.Equal("Level01", LevelMngr.main.currentLevel.name.Replace("(Clone)", ""));
        Assert.Equal(RoleState.Run, Player.main.state);
        Assert.True(GameClock.main.playing);
        float time = GameClock.main.time;
        PlayerLoop.RunFrames(30);
        Assert.True(GameClock.main.time > time);
        Assert.True(Odometer.value > 0);
        Assert.Contains("[GameState]Enable Run", World.log.ToString());
        NoExceptions();
    }

    [Fact]
    public void D2_SkillsPickedBeforeTheRunArePaidAndCastWhenItBegins()
    {
        Run();
        Assert.True(Until(() => null != Find<ItemSelectView>()));
        PlayerLoop.RunFrames(1);
        StartSelectItemUnit[] units = Object.FindObjectsOfType<StartSelectItemUnit>();
        Assert.Equal(2, units.Length);
        foreach (StartSelectItemUnit unit in units)
        {
            unit.SendMessage("OnClick");
            Assert.True(unit.selectedObj.activeSelf);
        }
        Assert.Equal(1000, Count("Money_Gold"));

        Assert.True(Until(() => Count("Money_Gold") < 1000));
        Assert.Equal(800, Count("Money_Gold"));
        Assert.Equal(95, Count("Money_Diamond"));
        Assert.Equal(CmdPlayerRush.defaultPlayerRushBuffId, Player.main.GetComponent<PlayerBuff>().id);
        PlayerLoop.RunFrames(1);
        Assert.Equal(5, PlayerMotionOption.plusForwardSpeed);
        Assert.True(GameScore.IsDoubleGoldMode);
        NoExceptions();
    }

    /// <summary>
    /// Run, until the running view is up (after the item selection and the start countdown).
    /// </summary>
    static RunningView Running()
    {
        Run();
        Assert.True(Until(() => null != Find<RunningView>()));
        PlayerLoop.RunFrames(1);
        return Find<RunningView>();
    }

    static void Swipe(Vector2 delta)
    {
        TestHand hand = Find<TestHand>();
        hand.gameObject.SendMessage("OnDrag", delta, SendMessageOptions.RequireReceiver);
        hand.gameObject.SendMessage("OnDragEnd", delta, SendMessageOptions.RequireReceiver);
    }

    [Fact]
    public void D3_SwipesAndButtonsSteerThePlayerWithinTheControlMask()
    {
        RunUI buttons = Running().GetComponent<RunUI>();
        Cat cat = Find<Cat>();

        Swipe(new Vector2(-20, 3));
        Assert.Equal(-1, cat.stage);
        buttons.OnJump();
        Assert.True(Player.main.terrainGravity.m_isJump);
        Swipe(new Vector2(2, -20));
        Assert.Equal(RoleState.Wallow, Player.main.state);

        // CmdPlayerControl closes the sideways moves; after the move cooldown a right press is
        // refused, and moves again once the mask is opened.
        GameObject control = new GameObject("control");
        control.AddComponent<CmdPlayerControl>().enable = ControlMask.none;
        control.SendMessage("Do");
        PlayerLoop.RunFrames(40);
        buttons.OnMoveRight();
        Assert.Equal(-1, cat.stage);
        Player.main.motion.controlMask = ControlMask.all;
        buttons.OnMoveRight();
        Assert.Equal(0, cat.stage);
        NoExceptions();
    }
}
