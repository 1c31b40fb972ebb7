/*
 * Builds a town, attaches colliders, and sends simulated mouse clicks through RaycastTest to check
 * how each clicked object reacts. Trigger-named objects receive an onclick animator trigger, and
 * the chuanhu and men pairs swap which member is active. The chef shows its emoji and changes
 * animation only when it is already playing idle1. Click reads the static camera field, so the
 * test must set it before the first click.
 */
using Spine.Unity;
using UnityEngine;
using Xunit;

public class SceneClickTests
{
    /// <summary>
    /// The test sets this from the built town, and Click uses it to turn world positions into
    /// screen points.
    /// </summary>
    static Camera camera;

    /// <summary>
    /// Places a named child at (x, 0) with a BoxCollider so that a raycast can hit it.
    /// </summary>
    static GameObject Clickable(string name, float x)
    {
        GameObject go = TownScene.Child(null, name, new Vector3(x, 0));
        go.AddComponent<BoxCollider>();
        return go;
    }

    /// <summary>
    /// Moves the mouse over the target's screen point and presses. It then steps 0.1 seconds so the
    /// press is handled before the caller asserts.
    /// </summary>
    static void Click(GameObject target)
    {
        EngineHost.SetMousePosition(camera.WorldToScreenPoint(target.transform.position));
        EngineHost.PressMouse();
        EngineHost.Step(0.1f);
    }

    [Fact]
    public void ClickedObjectsReact()
    {
        TownScene town = TownScene.Build();
        camera = town.camera;
        RaycastTest clicks = new GameObject("Raycast").AddComponent<RaycastTest>();
        clicks.mCamera = camera;
        clicks.chuanhu = Clickable("chuanhu", -6);
        clicks.chuanhuKai = Clickable("chuanhuKai", -4);
        clicks.men = Clickable("men", -2);
        // menKai has the same x as men, but the assert after Start shows menKai begins inactive,
        // so the first click there lands on men.
        clicks.menKai = Clickable("menKai", -2);
        GameObject chef = Clickable("chushi_1 (1)", 0);
        SkeletonAnimation laugh = chef.AddComponent<SkeletonAnimation>();
        laugh.AnimationName = "walk";
        GameObject emoji = TownScene.Child(chef, "emoji", Vector3.zero);
        emoji.SetActive(false);
        town.Start();
        EngineHost.Step(0.1f);
        Assert.False(clicks.menKai.activeSelf);

        // Each name gets a fresh object at x = 4 that is destroyed after its click, so no earlier
        // object is left there to be hit.
        foreach (string name in new[] { "huapeng", "caoqiu", "shu" })
        {
            GameObject thing = Clickable(name, 4);
            Animator animator = thing.AddComponent<Animator>();
            Click(thing);
            Assert.Equal("onclick", animator.lastTrigger);
            GameObject.Destroy(thing);
        }

        Click(clicks.chuanhu);
        Assert.False(clicks.chuanhu.activeSelf);
        Click(clicks.chuanhuKai);
        Assert.True(clicks.chuanhu.activeSelf);
        Click(clicks.men);
        Assert.True(clicks.menKai.activeSelf);
        Assert.False(clicks.men.activeSelf);
        Click(clicks.menKai);
        Assert.True(clicks.men.activeSelf);

        // While walk is playing, a click leaves the emoji hidden. Only from idle1 does a click
        // show the emoji and switch to a looping smail.
        Click(chef);
        Assert.False(emoji.activeSelf);
        laugh.AnimationName = "idle1";
        Click(chef);
        Assert.True(emoji.activeSelf);
        Assert.Equal("smail", laugh.AnimationName);
        Assert.True(laugh.loop);
        // A third click starts a timed reaction. The emoji is still shown after 1.7 seconds and
        // gone by 2.0 seconds, when idle1 returns without looping.
        Click(chef);
        TownScene.Run(1.7f);
        Assert.True(emoji.activeSelf);
        TownScene.Run(0.3f);
        Assert.False(emoji.activeSelf);
        Assert.Equal("idle1", laugh.AnimationName);
        Assert.False(laugh.loop);
    }
}
