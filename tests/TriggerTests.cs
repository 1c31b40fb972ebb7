/*
 * Tests how trigger objects react to characters walking from x = 0 to x = 10 at speed 20, each on
 * its own y row. Walker places each character id on a row where its trigger lies; Trigger adds a
 * component to a trigger object at x = 5. The checks cover the traffic light holding and releasing
 * a walker, and BoxTigger moving a walker under a sorting parent. They also cover doors opening
 * for certain ids, the Head trigger reordering pCenter, and the cash machine, stall, umbrella and
 * school state. That state resets once the walkers leave.
 */
using UnityEngine;
using Xunit;

public class TriggerTests
{
    /// <summary>
    /// Each walker moves along its own y row from x = 0 to x = 10 at speed 20.
    /// </summary>
    static AIPathControl Walker(TownScene town, int id, float y) =>
        town.AddCharacter(id, 20, new[] { new Vector3(0, y), new Vector3(10, y) });

    /// <summary>
    /// The trigger sits at x = 5, halfway along a walker's row, at the same y.
    /// </summary>
    static T Trigger<T>(TownScene town, string name, float y, GameObject parent = null) where T : Component =>
        town.AddTrigger(name, new Vector3(5, y), parent).AddComponent<T>();

    [Fact]
    public void TrafficLightHoldsAndReleasesAndBoxTiggerChangesLayer()
    {
        TownScene town = TownScene.Build();
        GameObject lightObj = TownScene.Child(town.missionRoot, "TrafficLight", Vector3.zero);
        TrafficLightControl light = lightObj.AddComponent<TrafficLightControl>();
        // With pCanMove false and a 1-second switchTime, the walker stops idle at speed 0 before
        // the PeopleTigger at x = 3.
        light.pCanMove = false;
        light.switchTime = 1;
        town.AddTrigger("PeopleTigger", new Vector3(3, 0), lightObj);
        town.AddTrigger("BoxTigger", new Vector3(8, 0)).AddComponent<ColliderOrderData>().orderLayerType = OrderLayerType.top;
        AIPathControl ai = Walker(town, 1, 0);
        town.Start();

        TownScene.Run(0.5f);
        Assert.Equal(0, ai.speed);
        Assert.Equal("idle", TestKit.Track(ai).animationName);
        Assert.True(ai.transform.position.x < 3);

        // By 1.3 seconds the light lets pedestrians move and the walker is back at speed 20.
        // AddPeopleCtlObj accepts an object the first time and rejects it the second time.
        TownScene.Run(0.8f);
        Assert.True(light.pCanMove);
        Assert.Equal(20, ai.speed);
        Assert.True(light.AddPeopleCtlObj(ai.gameObject));
        Assert.False(light.AddPeopleCtlObj(ai.gameObject));

        // After passing BoxTigger, whose orderLayerType is top, the walker sits under pTop with
        // its y unchanged.
        Assert.Same(town.scenes.pTop.transform, ai.transform.parent);
        Assert.Equal(0, ai.transform.position.y, 3);
        Assert.True(ai.transform.position.x > 7);
    }

    [Fact]
    public void LightLetsWalkersPassWhenPedestriansMayMove()
    {
        TownScene town = TownScene.Build();
        GameObject lightObj = TownScene.Child(town.missionRoot, "TrafficLight", Vector3.zero);
        lightObj.AddComponent<TrafficLightControl>().pCanMove = true;
        town.AddTrigger("PeopleTigger", new Vector3(3, 0), lightObj);
        AIPathControl ai = Walker(town, 1, 0);
        town.Start();
        TownScene.Run(0.3f);
        Assert.Equal(20, ai.speed);
    }

    [Fact]
    public void DoorsAndHeadReactToWhoPasses()
    {
        TownScene town = TownScene.Build();
        BaseDoorControl door = Trigger<BaseDoorControl>(town, "Door", 0);
        BaseDoorControl red = Trigger<BaseDoorControl>(town, "Red2Door1", 2);
        GameObject chaoshi = TownScene.Child(town.scenes.bCenter, "Chaoshi", Vector3.zero);
        // BetrayDoor lies under Chaoshi, away from the walkers' rows. The BetrayDoorTigger
        // triggers on rows 4 and 6, passed by ids 16 and 3, open it.
        BaseDoorControl betray = TownScene.Child(chaoshi, "BetrayDoor", Vector3.zero).AddComponent<BaseDoorControl>();
        town.AddTrigger("BetrayDoorTigger", new Vector3(5, 4));
        town.AddTrigger("BetrayDoorTigger", new Vector3(5, 6));
        town.AddTrigger("Head", new Vector3(5, 8));
        town.AddTrigger("Head", new Vector3(5, 10));
        Walker(town, 1, 0);
        Walker(town, 2, 2);
        Walker(town, 16, 4);
        Walker(town, 3, 6);
        // Both Head rows have a walker, but only id 5 becomes the first child of pCenter; id 89
        // does not.
        AIPathControl head = Walker(town, 5, 8);
        AIPathControl exempt = Walker(town, 89, 10);
        town.Start();

        TownScene.Run(0.25f);
        Assert.True(door.isOpen);
        Assert.True(red.isOpen);
        Assert.True(betray.isOpen);
        Assert.Same(head.transform, town.scenes.pCenter.transform.GetChild(0));
        Assert.NotSame(exempt.transform, town.scenes.pCenter.transform.GetChild(0));

        // Once the walkers have passed, BetrayDoor closes. StoryOpen reopens it, and Door closes
        // after UpdateAIDoorInfo(1).
        TownScene.Run(0.3f);
        Assert.False(betray.isOpen);
        betray.StoryOpen();
        TownScene.Run(0.3f);
        Assert.True(betray.isOpen);
        door.UpdateAIDoorInfo(1);
        Assert.False(door.isOpen);
    }

    [Fact]
    public void ShopsUmbrellaAndSchoolReactToTheirCharacters()
    {
        TownScene town = TownScene.Build();
        CashmachineControl owner = Trigger<CashmachineControl>(town, "Cashmachine", 0);
        // Row 0 holds id 23, and owner.canPick turns on. Row 2 holds ids 43 and 1, and users
        // records one use.
        CashmachineControl users = Trigger<CashmachineControl>(town, "Cashmachine", 2);
        HotDogStallControl stall = TownScene.Child(town.scenes.bTop, "StreetStallHotDog", Vector3.zero).AddComponent<HotDogStallControl>();
        town.AddTrigger("CoconutTigger", new Vector3(5, 4));
        town.AddTrigger("HotDogTigger", new Vector3(5, 6));
        BaseUmbrellaControl umbrella = Trigger<BaseUmbrellaControl>(town, "SanA", 8);
        SchoolGameControl school = TownScene.Child(town.scenes.bBottom, "School", Vector3.zero).AddComponent<SchoolGameControl>();
        town.AddTrigger("SchoolTiggerB", new Vector3(5, 10));
        town.AddTrigger("SchoolTiggerA", new Vector3(5, 12));
        Walker(town, 23, 0);
        Walker(town, 43, 2);
        Walker(town, 1, 2);
        // The walkers on the coconut and hot dog rows add one to each of the stall's three
        // counters.
        Walker(town, 82, 4);
        Walker(town, 82, 6);
        Walker(town, 80, 6);
        Walker(town, 7, 8);
        // kid's route is a single point at (10, 10), and it starts at (0, 10). After a zero-length
        // step, SetDefaultSpeed sets it walking across SchoolTiggerB.
        AIPathControl kid = town.AddCharacter(40, 20, new[] { new Vector3(10, 10) });
        kid.transform.position = new Vector3(0, 10);
        Walker(town, 2, 12);
        town.Start();
        EngineHost.Step(0);
        kid.SetDefaultSpeed();

        TownScene.Run(0.25f);
        Assert.True(owner.canPick);
        Assert.Equal(1, users.useCount);
        Assert.Equal(1, stall.coconutCount);
        Assert.Equal(1, stall.bossHotDogCount);
        Assert.Equal(1, stall.beggerHotDogCount);
        Assert.Contains(7, umbrella.underList);
        // kidCanFind holds the name of the school trigger kid is passing.
        Assert.Equal("SchoolTiggerB", school.kidCanFind);

        // After everyone has left the triggers, canPick is off, the umbrella's underList is empty
        // and kidCanFind is null.
        TownScene.Run(0.3f);
        Assert.False(owner.canPick);
        Assert.Empty(umbrella.underList);
        Assert.Null(school.kidCanFind);
    }
}
