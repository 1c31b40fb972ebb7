/*
 * Covers the thief minigame. Past 180 seconds a thief appears under a ThiefNodeInfo node and
 * raises ShowThiefTip 0. Twenty seconds later it hides and raises tip 1. Clicking it plays a
 * sound, starts the cat task and opens the story panel, and Reset ends the task and destroys the
 * thief. A newbie player gets no thief, nor does a game where task 18 is already triggered or
 * finished. Cat updates count only after StartThiefTask and only once per cat, and nine distinct
 * cats finish task 18.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ThiefTests
{
    /// <summary>
    /// Records every int payload raised for evt, in order, so a test can compare the whole
    /// sequence.
    /// </summary>
    static List<int> Listen(Events.UIEvent evt)
    {
        var seen = new List<int>();
        EventDispatcher.AddListener<int>(evt, seen.Add);
        return seen;
    }

    [Fact]
    public void ThiefShowsEveryThreeMinutesAndClickingStartsTheCatTask()
    {
        TownScene town = TestKit.Started();
        List<int> tips = Listen(Events.UIEvent.ShowThiefTip);

        TownScene.Run(181);
        Assert.Equal(new List<int> { 0 }, tips);
        GameObject thief = GameObject.Find("Thief");
        Assert.NotNull(thief);
        Assert.NotNull(thief.transform.parent.GetComponent<ThiefNodeInfo>());
        TownScene.Run(20);
        Assert.Equal(new List<int> { 0, 1 }, tips);
        Assert.False(thief.activeSelf);

        // After another 180 seconds the thief can be clicked; the click hides it.
        TownScene.Run(180);
        EngineHost.Click(thief);
        Assert.Equal("clickThief", TestKit.LastSound());
        Assert.True(town.thiefGame.isTask);
        Assert.True(MSingleton<UIManager>.Ins.IsPanelOpen(PanelName.UIStoryPanel));
        Assert.False(thief.activeSelf);

        town.thiefGame.Reset();
        Assert.False(town.thiefGame.isTask);
        // Unity's overloaded == treats a destroyed object as null, so this checks that Reset
        // destroyed the thief.
        Assert.True(thief == null);
    }

    [Fact]
    public void NoThiefForNewbiesOrOnceTheTaskIsTriggeredOrFinished()
    {
        // Setup 0 marks the player as a newbie, and setups 1 and 2 put task 18 in the triggered or
        // finished list. Only the newbie case leaves isTask false, and a finished task reports all
        // nine cats.
        foreach (int setup in new[] { 0, 1, 2 })
        {
            TownScene town = TownScene.Build();
            if (setup == 0)
                MSingleton<PlayerDataManager>.Ins.isNewbie = true;
            else if (setup == 1)
                MSingleton<TaskDataManaer>.Ins.taskTriggedList.Add(18);
            else
                MSingleton<TaskDataManaer>.Ins.taskFinishedList.Add(18);
            town.Start();
            TownScene.Run(181);
            Assert.Null(GameObject.Find("Thief"));
            Assert.Equal(setup > 0, town.thiefGame.isTask);
            if (setup == 2)
                Assert.Equal(9, town.thiefGame.GetCatCount());
        }
    }

    [Fact]
    public void NineDistinctCatsFinishTheTask()
    {
        TownScene town = TestKit.Started();
        List<int> counts = Listen(Events.UIEvent.UpdateThieftask);
        int finished = 0;
        EventDispatcher.AddListener(Events.UIEvent.ThiefTaskFinish, () => finished++);
        var cats = new List<GameObject>();
        for (int i = 0; i < 9; i++)
            cats.Add(TownScene.Child(town.missionRoot, "Cat" + i, new Vector3(i, 0)));

        // A cat update before StartThiefTask raises no count.
        town.thiefGame.UpdateCatCount(cats[0]);
        Assert.Empty(counts);
        town.thiefGame.StartThiefTask();

        // The first find plays catVoice and shows phiz_4 in a chat bubble. Finding the same cat
        // again plays nothing and adds no count.
        town.thiefGame.UpdateCatCount(cats[0]);
        Assert.Equal("catVoice", TestKit.LastSound());
        Image bubble = GameObject.Find("ChatBubble").GetComponent<Image>();
        Assert.Equal("phiz_4", bubble.sprite.name);
        MSingleton<AudioManager>.Ins.GetComponent<AudioSource>().lastPlayed = null;
        town.thiefGame.UpdateCatCount(cats[0]);
        Assert.Null(TestKit.LastSound());
        Assert.Equal(new List<int> { 1 }, counts);

        // After 1.5 seconds a different cat plays the voice again.
        TownScene.Run(1.5f);
        town.thiefGame.UpdateCatCount(cats[1]);
        Assert.Equal("catVoice", TestKit.LastSound());
        for (int i = 2; i < 9; i++)
            town.thiefGame.UpdateCatCount(cats[i]);
        // The counts run from 1 to 9. The ninth raises ThiefTaskFinish once and adds 18 to the
        // finished list.
        Assert.Equal(new List<int> { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, counts);
        Assert.Equal(1, finished);
        Assert.Contains(18, MSingleton<TaskDataManaer>.Ins.taskFinishedList);
        Assert.Equal(9, town.thiefGame.GetCatCount());
    }
}
