/*
 * Checks that starting a built town creates the UI, click-effect and story managers, and that a
 * zero-delay timer added before Start fires once after a 0.1-second engine step.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void MainObjectStartsTheManagersAndTicksTheTimers()
    {
        TownScene town = TownScene.Build();
        int fired = 0;
        TimerDispatcher.AddTimer(0, 0, () => fired++);
        town.Start();
        EngineHost.Step(0.1f);

        Assert.NotNull(MSingleton<UIManager>.Ins.panelTopRoot);
        Assert.Equal("Top", MSingleton<UIManager>.Ins.panelTopRoot.name);
        Assert.Equal(1280, UIClickEffectManager.w);
        Assert.Equal(1, fired);
        Assert.NotNull(MSingleton<UIStoryManager>.Ins.AddOutPut(1801));
    }
}
