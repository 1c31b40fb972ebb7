/*
 * Checks how a town character's skeleton gets its skin and attachments from its character id. Also
 * checks which animations loop and how cry_start turns into cry_loop after a set time.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class LookTests
{
    static AISpineControl Character(TownScene town, int id) =>
        town.AddCharacter(id, 0, new[] { Vector3.zero, Vector3.one }).GetComponent<AISpineControl>();

    [Fact]
    public void SkinIsPickedOnceFromTheCharacterData()
    {
        TownScene town = TownScene.Build();
        AISpineControl random = Character(town, 1);
        AISpineControl own = Character(town, 2);
        own.attachments.Add(new SkinPair { slot = "bag", attachment = "bag_red" });
        AISpineControl unknown = Character(town, 999);
        town.Start();
        EngineHost.Step(0.1f);

        string skin = random.nowSkinName;
        Assert.Contains(skin, new[] { "man_a", "man_b" });
        Assert.Equal(skin, TestKit.Skeleton(random).skinName);
        Assert.Equal(skin == "man_a" ? "hat_a" : "hat_b", TestKit.Skeleton(random).attachments["hat"]);
        // Twenty further Init calls leave the skeleton's skin unchanged, so the first random
        // choice sticks.
        for (int i = 0; i < 20; i++)
            random.Init();
        Assert.Equal(skin, TestKit.Skeleton(random).skinName);

        // Id 2 keeps the default skin name, and an attachment added before Start reaches its
        // skeleton.
        Assert.Equal("default", own.nowSkinName);
        Assert.Equal("bag_red", TestKit.Skeleton(own).attachments["bag"]);

        // An id with no matching data is still marked randomed and gets the default skin name, but
        // no skin is set on its skeleton.
        Assert.True(unknown.randomed);
        Assert.Equal("default", unknown.nowSkinName);
        Assert.Null(TestKit.Skeleton(unknown).skinName);
    }

    [Fact]
    public void OnlyTheWalkingAndRestingAnimationsLoopAndCryTurnsIntoItsLoop()
    {
        TownScene town = TownScene.Build();
        AISpineControl ai = Character(town, 2);
        town.Start();
        EngineHost.Step(0.1f);

        foreach (string anim in new[] { "walk", "walk1", "idle", "sitdown_idle", "smail" })
        {
            ai.SetAnim(anim);
            Assert.True(TestKit.Track(ai).loop, anim);
        }
        ai.SetAnim("surpris");
        Assert.False(TestKit.Track(ai).loop);
        // An empty name leaves the current animation playing.
        ai.SetAnim("");
        Assert.Equal("surpris", TestKit.Track(ai).animationName);

        ai.SetAnim("cry_start");
        // cry_start gives way to a looping cry_loop between 0.6 and 0.7 seconds after it is set.
        TownScene.Run(0.6f);
        Assert.Equal("cry_start", TestKit.Track(ai).animationName);
        TownScene.Run(0.1f);
        Assert.Equal("cry_loop", TestKit.Track(ai).animationName);
        Assert.True(TestKit.Track(ai).loop);
    }
}
