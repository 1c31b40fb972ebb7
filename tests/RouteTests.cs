/*
 * Walks town characters along routes on the x axis and checks when they start moving. It also
 * checks which waypoints they reach, in order, for looping, back-and-forth and one-way routes.
 * Further tests cover waypoint waits and events, which way a character faces, and what arrival
 * does for a few particular ids.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RouteTests
{
    /// <summary>
    /// Four waypoints 4 units apart, so each recorded arrival is 0, 4, 8 or 12.
    /// </summary>
    static readonly Vector3[] Line = { new Vector3(0, 0), new Vector3(4, 0), new Vector3(8, 0), new Vector3(12, 0) };

    static List<float> Arrivals(AIPathControl ai)
    {
        var xs = new List<float>();
        // Records the x of each reached target in order; it must be hooked up before Start to
        // catch the first arrival.
        ai.OnTargetReachedAction += target => xs.Add(target.transform.position.x);
        return xs;
    }

    [Fact]
    public void CharacterWalksItsRouteAndIdlesOnArrival()
    {
        TownScene town = TownScene.Build();
        // With a start time of 1 the character is still at x = 0 after 0.9 seconds, walks by 1.4
        // and has reached x = 4 by 2.4.
        AIPathControl ai = town.AddCharacter(1, 4, new[] { Line[0], Line[1] }, startTime: 1);
        List<float> arrivals = Arrivals(ai);
        town.Start();

        TownScene.Run(0.9f);
        Assert.Equal(0, ai.transform.position.x);
        TownScene.Run(0.5f);
        Assert.Equal("walk", TestKit.Track(ai).animationName);
        Assert.True(TestKit.Track(ai).loop);
        TownScene.Run(1);
        Assert.Equal(new List<float> { 4 }, arrivals);
        // Precision 3 compares to three decimal places, as the walk ends on a floating-point
        // position.
        Assert.Equal(4, ai.transform.position.x, 3);
        Assert.Equal("idle", TestKit.Track(ai).animationName);
    }

    [Fact]
    public void RouteOrdersLoopGoBackAndStop()
    {
        TownScene town = TownScene.Build();
        List<float> loop = Arrivals(town.AddCharacter(1, 30, new[] { Line[0], Line[1], Line[2] }, loop: true));
        List<float> back = Arrivals(town.AddCharacter(2, 30, Line, reciprocat: true));
        AIPathControl oneWay = town.AddCharacter(16, 30, new[] { Line[0], Line[1], Line[2] });
        List<float> stop = Arrivals(oneWay);
        town.Start();
        TownScene.Run(3.5f);

        // A loop route goes from its last waypoint back to the first (8, then 0). A back-and-forth
        // route reverses at each end (12 then 8, 0 then 4). A one-way route stops at its last
        // waypoint.
        Assert.Equal(new List<float> { 4, 8, 0, 4 }, loop.GetRange(0, 4));
        Assert.Equal(new List<float> { 4, 8, 12, 8, 4, 0, 4 }, back.GetRange(0, 7));
        Assert.Equal(new List<float> { 4, 8 }, stop);
        Assert.Equal(8, oneWay.transform.position.x, 3);
    }

    [Fact]
    public void WaypointWaitsAndEventsAndFacing()
    {
        TownScene town = TownScene.Build();
        AIPathControl ai = town.AddCharacter(1, 20, new[] { Line[0], Line[1], Line[0] }, waits: new[] { "1_2" }, events: new[] { "1_cry_start" });
        town.Start();

        TownScene.Run(0.1f);
        // Facing is negative while walking toward larger x and positive on the way back.
        Assert.True(TestKit.Facing(ai) < 0);
        TownScene.Run(0.2f);
        // The asserts show the character stopping at x = 4 with cry_start, switching to cry_loop
        // there and later walking back toward 0.
        Assert.Equal("cry_start", TestKit.Track(ai).animationName);
        Assert.False(TestKit.Track(ai).loop);
        TownScene.Run(0.7f);
        Assert.Equal("cry_loop", TestKit.Track(ai).animationName);
        Assert.Equal(4, ai.transform.position.x, 3);
        TownScene.Run(1.4f);
        Assert.True(ai.transform.position.x < 4);
        Assert.True(TestKit.Facing(ai) > 0);
        Assert.Equal("walk", TestKit.Track(ai).animationName);
    }

    [Fact]
    public void ArrivalsReachGetTogetherAndSpecialIds()
    {
        TownScene town = TownScene.Build();
        GetTogetherControl together = town.missionRoot.AddComponent<GetTogetherControl>();
        AIPathControl a83 = town.AddCharacter(83, 30, new[] { Line[0], Line[1] });
        AIPathControl a40 = town.AddCharacter(40, 30, new[] { Line[1], Line[2] });
        AIPathControl a99 = town.AddCharacter(99, 30, new[] { Line[0], Line[1] });
        AIPathControl a103 = town.AddCharacter(103, 30, new[] { Line[1], Line[0] });
        town.Start();
        TownScene.Run(1);

        // After one second, 83 is deactivated and 40 has speed 0. Facing is positive for 99 and
        // negative for 103, and the gathering control has counted three arrivals.
        Assert.False(a83.gameObject.activeSelf);
        Assert.Equal(0, a40.speed);
        Assert.True(TestKit.Facing(a99) > 0);
        Assert.True(TestKit.Facing(a103) < 0);
        Assert.Equal(3, together.count);
        Assert.Equal(1, together.arriveDic[99]);

        a40.SetDefaultSpeed();
        TownScene.Run(0.5f);
        Assert.Equal(8, a40.transform.position.x, 3);
        Assert.True(TestKit.Facing(a40) < 0);
        // The count reaches 4 only once character 40 gets its default speed back and arrives at x
        // = 8.
        Assert.Equal(4, together.count);
    }
}
