/*
 * Exercises the AIPathControl story commands on characters that walk a three-point route along the
 * x axis. StoryMove sends a character to a named node and sets its speed. On arrival it performs
 * that node's step, such as revealing a portrait or opening a door, and opens the story panel on a
 * line. ResetStoryMove drops a pending step. The third test covers placement, stopping, restarting
 * and reversing the route, and facing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryMoveTests
{
    /// <summary>
    /// Points at x = 0, 4 and 8. StoryInit and StoryReciprocat are checked against the first two.
    /// </summary>
    static readonly Vector3[] Route = { new Vector3(0, 0), new Vector3(4, 0), new Vector3(8, 0) };

    /// <summary>
    /// Reads the destination that the pathfinding setter is currently aiming at.
    /// </summary>
    static Vector3 Target(AIPathControl ai) => ai.GetComponent<Pathfinding.AIDestinationSetter>().target.position;

    static bool StoryOpen() => MSingleton<UIManager>.Ins.IsPanelOpen(PanelName.UIStoryPanel);

    static string StoryLine() => GameObject.Find("UIStoryPanel").transform.Find("Content").GetComponent<Text>().text;

    [Fact]
    public void StoryMoveWalksToTheNodeAndHandsTheStepOn()
    {
        TownScene town = TownScene.Build();
        GameObject portrait = TownScene.Child(TownScene.Child(town.scenes.bBottom, "Cemetery", Vector3.zero), "oldhuashu", Vector3.zero);
        portrait.SetActive(false);
        AIPathControl ai = town.AddCharacter(4, 0, Route);
        town.Start();
        TownScene.Run(0.1f);

        // The character was added with a default speed of 0, yet StoryMove sets 60. After 0.1
        // seconds the walk1 animation is playing.
        ai.StoryMove("Cemetery", 1017);
        Assert.Equal(60, ai.speed);
        TownScene.Run(0.1f);
        Assert.Equal("walk1", TestKit.Track(ai).animationName);
        TownScene.Run(0.3f);

        // Arrival at the Cemetery node puts the character at (-8, 2), reveals the hidden oldhuashu
        // child and opens the panel on the 1017 line. isStoryMove is cleared afterwards.
        Assert.Equal(new Vector3(-8, 2), ai.transform.position);
        Assert.True(portrait.activeSelf);
        Assert.True(StoryOpen());
        Assert.Equal("A portrait of grandma stands behind the cross.", StoryLine());
        Assert.False(ai.isStoryMove);
        // Restoring the default speed also switches the animation from walk1 back to walk.
        ai.SetDefaultSpeed();
        Assert.Equal("walk", TestKit.Track(ai).animationName);
    }

    [Fact]
    public void StoryMoveAtRouteSpeedOpensTheDoorAndResetDropsTheStep()
    {
        TownScene town = TownScene.Build();
        GameObject fangzi = TownScene.Child(TownScene.Child(town.scenes.bTop, "OldBuild", Vector3.zero), "fangzi", Vector3.zero);
        BaseDoorControl door = TownScene.Child(fangzi, "Door", Vector3.zero).AddComponent<BaseDoorControl>();
        AIPathControl aunt = town.AddCharacter(4, 40, Route);
        AIPathControl other = town.AddCharacter(2, 40, Route);
        town.Start();
        TownScene.Run(0.1f);

        // ResetStoryMove drops the 1801 step requested for other, so only aunt's 1014 step reaches
        // the panel.
        other.StoryMove("AuntHouse", 1801);
        other.ResetStoryMove();
        aunt.StoryMove("AuntHouse", 1014);
        // aunt keeps its default speed of 40 here, whereas the character above, with a default of
        // 0, moved at 60.
        Assert.Equal(40, aunt.speed);
        TownScene.Run(0.5f);

        Assert.True(door.isOpen);
        Assert.Equal("Auntie, it's me. Open the door!", StoryLine());
        // Half a second after the panel closes it is still closed, even though other reaches (6,
        // -2). This shows other's dropped step never runs.
        MSingleton<UIManager>.Ins.Close(PanelName.UIStoryPanel);
        TownScene.Run(0.5f);
        Assert.False(StoryOpen());
        Assert.Equal(new Vector3(6, -2), other.transform.position);
    }

    [Fact]
    public void StoryPlacementAndSpeedControls()
    {
        TownScene town = TownScene.Build();
        AIPathControl ai = town.AddCharacter(1, 30, Route);
        AIPathControl still = town.AddCharacter(2, 30, Route);
        town.Start();
        TownScene.Run(0.1f);

        // StorySetPos puts still on the Cemetery node at (-8, 2) with speed 0 and the idle
        // animation, as checked further down.
        still.StorySetPos("Cemetery", 0);
        // Stop switches to idle and holds the position through 0.2 seconds of running.
        ai.Stop();
        Assert.Equal("idle", TestKit.Track(ai).animationName);
        Vector3 stopped = ai.transform.position;
        TownScene.Run(0.2f);
        Assert.Equal(stopped, ai.transform.position);
        Assert.Equal(30, ai.GetDefaultSpeed());

        // StoryInit(false) snaps back to Route[0] and aims at Route[1]. After SetDefaultSpeed, 0.1
        // seconds at speed 30 moves x to 3.
        ai.StoryInit(false);
        Assert.Equal(Route[0], ai.transform.position);
        Assert.Equal(Route[1], Target(ai));
        Assert.Equal("walk", TestKit.Track(ai).animationName);
        ai.SetDefaultSpeed();
        TownScene.Run(0.1f);
        Assert.Equal(3, ai.transform.position.x, 3);

        // StoryInitMove retargets Route[0]. StoryInit(true) keeps the current x of 3 and re-aims
        // at Route[1], and StoryReciprocat turns back toward Route[0].
        ai.StoryInitMove();
        Assert.Equal(Route[0], Target(ai));
        ai.StoryInit(true);
        Assert.Equal(3, ai.transform.position.x, 3);
        Assert.Equal(Route[1], Target(ai));
        ai.StoryReciprocat();
        Assert.Equal(Route[0], Target(ai));

        Assert.Equal(new Vector3(-8, 2), still.transform.position);
        Assert.Equal(0, still.speed);
        Assert.Equal("idle", TestKit.Track(still).animationName);

        // Direction 0 leaves the child's x scale negative, so only -1 and 1 change which way the
        // character faces.
        ai.SetStoryDirection(-1);
        Assert.True(TestKit.Facing(ai) < 0);
        ai.SetStoryDirection(0);
        Assert.True(TestKit.Facing(ai) < 0);
        ai.SetStoryDirection(1);
        Assert.True(TestKit.Facing(ai) > 0);
    }
}
