/*
 * Covers the per-object TimerBehaviour and the static TimerDispatcher. TimerBehaviour reports the
 * remaining time each frame and stops reporting while paused. It calls its stop callback on
 * reaching zero, and at once for a zero duration; plain StopTimer skips the callback but
 * StopTimer(true) calls it. The dispatcher hands out consecutive ulong ids, runs zero-delay
 * one-shots on the next Tick, repeats interval timers by elapsed real time, and skips deleted
 * timers.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

public class TimerTests
{
    [Fact]
    public void TimerCountsDownToItsStopCallback()
    {
        EngineHost.ClearScene();
        var go = new GameObject("Timer");
        TimerBehaviour timer = TimerBehaviour.AddTimer(go);
        // A second AddTimer on the same object returns the existing component.
        Assert.Same(timer, TimerBehaviour.AddTimer(go));
        var left = new List<float>();
        int stops = 0;

        timer.StartTimer(1, left.Add, () => stops++);
        EngineHost.Step(0.25f);
        // After 0.25 seconds of a 1-second timer, the report shows 0.75 left.
        Assert.Equal(new List<float> { 0.75f }, left);
        EngineHost.Step(0.25f);
        timer.PauseTimer();
        Assert.True(timer.IsPause());
        EngineHost.Step(1);
        // The paused second adds no report. The two steps that then finish the countdown call stop
        // without adding a report either.
        Assert.Equal(2, left.Count);
        timer.RestartTimer();
        EngineHost.Step(0.5f);
        EngineHost.Step(0.5f);
        Assert.Equal(1, stops);
        Assert.Equal(2, left.Count);

        timer.StartTimer(0, left.Add, () => stops++);
        Assert.Equal(2, stops);
        timer.StartTimer(5, left.Add, () => stops++);
        timer.StopTimer();
        EngineHost.Step(6);
        Assert.Equal(2, stops);
        timer.StartTimer(5, left.Add, () => stops++);
        timer.StopTimer(true);
        Assert.Equal(3, stops);
    }

    [Fact]
    public void DispatcherFiresOnceOrAtAFixedRateWithItsArguments()
    {
        var fired = new List<string>();
        TimerDispatcher.Tick();
        ulong once = TimerDispatcher.AddTimer(0, 0, () => fired.Add("once"));
        ulong later = TimerDispatcher.AddTimer<string>(10000, 0, s => fired.Add(s), "later");
        ulong repeat = TimerDispatcher.AddTimer<string, int>(0, 20, (s, n) => fired.Add(s + n), "every", 20);
        Assert.True(once >= 1);
        // The ids are consecutive, so once, later and repeat get n, n+1 and n+2.
        Assert.Equal(once + 2, repeat);

        TimerDispatcher.Tick();
        Assert.Equal(new List<string> { "once", "every20" }, fired);
        Thread.Sleep(70);
        TimerDispatcher.Tick();
        TimerDispatcher.Tick();
        // After a 70 ms sleep with a 20 ms interval, the two ticks add exactly two every20
        // entries.
        Assert.Equal(new List<string> { "once", "every20", "every20", "every20" }, fired);
        TimerDispatcher.DeleteTimer(repeat);
        TimerDispatcher.DeleteTimer(later);
        // Deleted timers stay silent: later was 10 seconds away, and repeat would have been due
        // after 30 ms.
        Thread.Sleep(30);
        TimerDispatcher.Tick();
        Assert.Equal(4, fired.Count);

        // A one-shot action that deletes its own timer leaves the rest of the tick as it was.
        ulong self = 0;
        // The lambda captures self, which is assigned before any Tick can run it.
        self = TimerDispatcher.AddTimer(0, 0, () => TimerDispatcher.DeleteTimer(self));
        TimerDispatcher.AddTimer(0, 0, () => fired.Add("after self"));
        TimerDispatcher.Tick();
        Assert.Equal("after self", fired[4]);
    }
}
