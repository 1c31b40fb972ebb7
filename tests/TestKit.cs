/*
 * Shared test helpers. They read the Spine skeleton, current track and facing from a character's
 * Child. They also read the last sound played by the AudioManager, and build a town, start it and
 * advance it by one game frame.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

static class TestKit
{
    public static Skeleton Skeleton(Component ai) => ai.transform.Find("Child").GetComponent<SkeletonGraphic>().Skeleton;

    public static TrackEntry Track(Component ai) => ai.transform.Find("Child").GetComponent<SkeletonGraphic>().AnimationState.current;

    public static float Facing(Component ai) => ai.transform.Find("Child").localScale.x;

    /// <summary>
    /// The null-conditional operators make a missing source or an unplayed clip yield null instead
    /// of throwing.
    /// </summary>
    public static string LastSound() => MSingleton<AudioManager>.Ins.GetComponent<AudioSource>()?.lastPlayed?.name;

    public static TownScene Started()
    {
        TownScene town = TownScene.Build();
        town.Start();
        EngineHost.Step(1f / AppConst.GameFrameRate);
        return town;
    }
}
