/*
 * Tests UIStoryManager.AddOutPut, which returns the lines for a step id and opens UIStoryPanel to
 * show them one at a time. The panel's Button plays a click sound, advances to the next line and
 * closes after the last one. While the panel is open the thief tip does not fire. Results for each
 * id stay cached until ClearData.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class StoryPanelTests
{
    static string Line() => GameObject.Find("UIStoryPanel").transform.Find("Content").GetComponent<Text>().text;

    static bool Open() => MSingleton<UIManager>.Ins.IsPanelOpen(PanelName.UIStoryPanel);

    [Fact]
    public void StepOpensThePanelLineByLineAndPausesTheThief()
    {
        TownScene town = TestKit.Started();
        var tips = new List<int>();
        EventDispatcher.AddListener<int>(Events.UIEvent.ShowThiefTip, tips.Add);

        // Step 1801 has two lines, and the panel opens on the first.
        List<UIStoryData.Param> lines = MSingleton<UIStoryManager>.Ins.AddOutPut(1801);
        Assert.Equal(2, lines.Count);
        Assert.True(Open());
        Assert.Equal("Stop, thief! He dropped the cats all over town.", Line());
        // 181 seconds pass with the panel open and no tip is raised. The same span after it closes
        // raises one tip with value 0.
        TownScene.Run(181);
        Assert.Empty(tips);

        GameObject button = GameObject.Find("UIStoryPanel").transform.Find("Button").gameObject;
        EngineHost.Click(button);
        Assert.Equal("click", TestKit.LastSound());
        Assert.Equal("Find all nine cats and bring them home.", Line());
        EngineHost.Click(button);
        Assert.False(Open());
        TownScene.Run(181);
        Assert.Equal(new List<int> { 0 }, tips);
    }

    [Fact]
    public void EmptyStepsOpenNothingAndStepsAreCachedUntilCleared()
    {
        TestKit.Started();
        UIStoryManager story = MSingleton<UIStoryManager>.Ins;
        // Ids 0 and 5 return null and leave the panel closed.
        Assert.Null(story.AddOutPut(0));
        Assert.Null(story.AddOutPut(5));
        Assert.False(Open());

        Assert.Single(story.AddOutPut(1017));
        // A line added to the mission data for 1017 stays hidden until ClearData drops the cached
        // result. After that the count is two.
        MSingleton<MissionManager>.Ins.mUIStoryData.param.Add(new UIStoryData.Param { need = 1017, content = "More" });
        Assert.Single(story.AddOutPut(1017));
        story.ClearData();
        Assert.Equal(2, story.AddOutPut(1017).Count);
    }
}
