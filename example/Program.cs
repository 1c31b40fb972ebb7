using System;
using Spine.Unity;
using UnityEngine;

// Starts the game in a small town scene and steps frames for the seconds given (190 by default),
// printing what the game logs and where each character ends.
float seconds = args.Length > 0 ? float.Parse(args[0]) : 190;
TownScene town = TownScene.Build();
town.AddCharacter(1, 2, new[] { new Vector3(-6, 0), new Vector3(6, 0), new Vector3(6, 3) }, loop: true);
town.AddCharacter(2, 1.5f, new[] { new Vector3(-4, -2), new Vector3(0, -2), new Vector3(4, -2) }, reciprocat: true, waits: new[] { "2_3" });
town.AddCharacter(16, 1, new[] { new Vector3(8, 1), new Vector3(2, 1) }, startTime: 5, events: new[] { "1_smail" });

EventDispatcher.AddListener<int>(Events.UIEvent.ShowThiefTip, tip => Console.WriteLine(tip == 0 ? "Thief tip: a thief shows" : "Thief tip: the thief hides"));
town.Start();
TownScene.Run(seconds);

Console.WriteLine($"After {seconds} s:");
foreach (AIPathControl ai in town.characters)
{
    var skeleton = ai.transform.Find("Child").GetComponent<SkeletonGraphic>();
    Console.WriteLine($"  {ai.name} at {ai.transform.position}, playing {skeleton.AnimationState.current?.animationName}, skin {ai.GetComponent<AISpineControl>().nowSkinName}");
}
GameObject thief = GameObject.Find("Thief");
Console.WriteLine(thief == null ? "  no thief in sight" : "  the thief shows at " + thief.transform.parent.name);
