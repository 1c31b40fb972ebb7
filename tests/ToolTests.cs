/*
 * Checks the list pool, both singleton bases and the phiz sprite lookup. Counter shows that
 * CSingleton keeps one instance and calls init once. MSingleton returns a component already placed
 * in the scene, even when its object is inactive. After OnApplicationQuit it creates a new
 * instance named after the type. GetPhizSprite takes a 1-based index and returns null past the
 * end.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Counts init calls so the test can see that init runs exactly once.
/// </summary>
public class Counter : CSingleton<Counter>
{
    public int inits;
    public override void init() => inits++;
}

public class ToolTests
{
    [Fact]
    public void PooledListsAreClearedAndReused()
    {
        List<int> list = ListPoolForMirror<int>.Get();
        list.Add(3);
        ListPoolForMirror<int>.Recycle(list);
        Assert.Empty(list);
        // The recycled list comes back from the next Get, and the following Get yields a different
        // list.
        Assert.Same(list, ListPoolForMirror<int>.Get());
        Assert.NotSame(list, ListPoolForMirror<int>.Get());
    }

    [Fact]
    public void SingletonsKeepOneInstance()
    {
        Assert.Same(Counter.Ins, Counter.Ins);
        Assert.Equal(1, Counter.Ins.inits);

        EngineHost.ClearScene();
        PlayerDataManager placed = new GameObject("Placed").AddComponent<PlayerDataManager>();
        Assert.Same(placed, MSingleton<PlayerDataManager>.Ins);
        placed.gameObject.SetActive(false);
        Assert.Same(placed, MSingleton<PlayerDataManager>.Ins);
        // OnApplicationQuit makes the next Ins call create a fresh manager instead of returning
        // placed.
        placed.OnApplicationQuit();
        PlayerDataManager made = MSingleton<PlayerDataManager>.Ins;
        Assert.NotSame(placed, made);
        Assert.Equal("PlayerDataManager", made.name);
    }

    [Fact]
    public void PhizSpritesCountFromOne()
    {
        EngineHost.ClearScene();
        SpriteResources sprites = new GameObject("Sprites").AddComponent<SpriteResources>();
        sprites.phizList = new List<Sprite> { Resources.Load<Sprite>("Phiz/phiz_1"), Resources.Load<Sprite>("Phiz/phiz_2") };
        Assert.Equal("phiz_1", sprites.GetPhizSprite(1).name);
        Assert.Equal("phiz_2", sprites.GetPhizSprite(2).name);
        Assert.Null(sprites.GetPhizSprite(3));
    }
}
