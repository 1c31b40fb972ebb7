/*
 * Builds the town scene in code and drives it. Build clears the engine's scene, then makes the
 * camera, the UI root with Bottom, Middle and Top panel layers, the main and chat managers, and
 * the mission root with four building layers of three spots, five people layers and the
 * TargetRoot, Waypoints and StoryNode holders. Everything under the mission root stays inactive
 * until Start, so characters added before it wake together with it. AddCharacter puts a character
 * under PeopleCenter with its path data and waypoint objects, and Run steps frames for a given
 * time.
 */
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code a small town scene such as the game's scene holds: camera, UI root, the main
/// object, the scene managers and a mission root with its building and people layers.
/// </summary>
public class TownScene
{
    public Camera camera;
    public GameObject uiRoot;
    public GameObject missionRoot;
    public ScenesManager scenes;
    public ThiefGameControl thiefGame;
    public List<AIPathControl> characters = new List<AIPathControl>();

    public static TownScene Build()
    {
        EngineHost.ClearScene();
        var town = new TownScene();
        town.camera = new GameObject("MainCamera").AddComponent<Camera>();
        town.camera.transform.position = new Vector3(0, 0, -10);

        town.uiRoot = new GameObject("AllUIRoot");
        town.uiRoot.AddComponent<CanvasScaler>().referenceResolution = new Vector2(1280, 720);
        GameObject panelRoot = Child(town.uiRoot, "PanelRoot", Vector3.zero);
        foreach (string layer in new[] { "Bottom", "Middle", "Top" })
            Child(panelRoot, layer, Vector3.zero);

        var main = new GameObject("GameMainManager").AddComponent<GameMainManager>();
        main.allUIRoot = town.uiRoot;
        main.mSceneMainCamera = town.camera;

        var chat = new GameObject("AIChatManager");
        // SpriteResources must sit on the same object as AIChatManager, which finds it with
        // GetComponent; Range(1, 4) yields 1 to 4, so the list holds phiz_1 to phiz_4.
        chat.AddComponent<SpriteResources>().phizList = Enumerable.Range(1, 4).Select(i => Resources.Load<Sprite>("Phiz/phiz_" + i)).ToList();
        chat.AddComponent<AIChatManager>();

        // The mission root wakes last, once the whole scene is in place, as a loaded scene does.
        town.missionRoot = new GameObject("MissionRoot");
        town.missionRoot.SetActive(false);
        town.thiefGame = town.missionRoot.AddComponent<ThiefGameControl>();
        var managers = new GameObject("SceneManagers");
        town.scenes = managers.AddComponent<ScenesManager>();
        // StoryManager.StartOrPauseThief returns at once while thiefGame is null, so this link is
        // what lets it reach the thief game.
        managers.AddComponent<StoryManager>().thiefGame = town.thiefGame;
        town.scenes.missionRoot = town.missionRoot;

        string[] buildings = { "BuildingBottom", "BuildingCenter", "BuildingTop", "BuildingMostTop" };
        for (int b = 0; b < buildings.Length; b++)
        {
            GameObject layer = Child(town.missionRoot, buildings[b], Vector3.zero);
            for (int i = 0; i < 3; i++)
                Child(layer, buildings[b] + "Spot" + i, new Vector3(i * 4 - 4, b * 2 - 3, 0)).AddComponent<ThiefNodeInfo>();
        }
        // ScenesManager has fields for three building layers only; BuildingMostTop is reached only
        // by its name.
        town.scenes.bBottom = town.missionRoot.transform.Find("BuildingBottom").gameObject;
        town.scenes.bCenter = town.missionRoot.transform.Find("BuildingCenter").gameObject;
        town.scenes.bTop = town.missionRoot.transform.Find("BuildingTop").gameObject;

        town.scenes.pMostBottom = Child(town.missionRoot, "PeopleMostBottom", Vector3.zero);
        town.scenes.pBottom = Child(town.missionRoot, "PeopleBottom", Vector3.zero);
        town.scenes.pCenter = Child(town.missionRoot, "PeopleCenter", Vector3.zero);
        town.scenes.pTop = Child(town.missionRoot, "PeopleTop", Vector3.zero);
        town.scenes.pMostTop = Child(town.missionRoot, "PeopleMostTop", Vector3.zero);
        Child(town.missionRoot, "TargetRoot", Vector3.zero);
        Child(town.missionRoot, "Waypoints", Vector3.zero);
        GameObject nodes = Child(town.missionRoot, "StoryNode", Vector3.zero);
        // ScenesManager.FindNode("Cemetery") finds this object through the path StoryNode/Cemetery
        // under the mission root.
        Child(nodes, "Cemetery", new Vector3(-8, 2, 0));
        Child(nodes, "AuntHouse", new Vector3(6, -2, 0));
        return town;
    }

    public void Start()
    {
        missionRoot.SetActive(true);
    }

    public static GameObject Child(GameObject parent, string name, Vector3 position)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent == null ? null : parent.transform, false);
        // The object is parented first and then given a world position, so it lands at the given
        // point wherever its parent is.
        go.transform.position = position;
        return go;
    }

    // A 2D trigger box, named as the character's trigger reactions expect.
    public GameObject AddTrigger(string name, Vector3 position, GameObject parent = null)
    {
        GameObject trigger = Child(parent ?? missionRoot, name, position);
        trigger.AddComponent<BoxCollider2D>().isTrigger = true;
        return trigger;
    }

    // A character walking the given waypoints: the order is loop, there-and-back (reciprocat) or
    // one-way; waits and events are "waypointIndex_value" entries.
    public AIPathControl AddCharacter(int id, float speed, Vector3[] waypoints, bool loop = false, bool reciprocat = false,
        float startTime = 0, string[] waits = null, string[] events = null)
    {
        GameObject go = new GameObject("AI" + id);
        // Built inactive so its components wake at the SetActive(true) below, with speed, lists
        // and waypoints already filled in; because pCenter lies under the mission root, a
        // character added before Start stays asleep until Start.
        go.SetActive(false);
        go.transform.SetParent(scenes.pCenter.transform);
        go.AddComponent<AISpineControl>().id = id;
        AIPathData data = go.AddComponent<AIPathData>();
        data.speed = speed;
        data.loop = loop;
        data.reciprocat = reciprocat;
        data.startTime = startTime;
        data.targetWaitTimeList.AddRange(waits ?? new string[0]);
        data.targetEventList.AddRange(events ?? new string[0]);
        GameObject points = missionRoot.transform.Find("Waypoints").gameObject;
        for (int i = 0; i < waypoints.Length; i++)
            data.targetList.Add(Child(points, go.name + "Point" + i, waypoints[i]));
        go.AddComponent<AIDestinationSetter>();
        AIPathControl control = go.AddComponent<AIPathControl>();
        go.AddComponent<AIStoryControl>();
        go.AddComponent<BoxCollider2D>();
        Child(go, "Child", go.transform.position).AddComponent<SkeletonGraphic>();
        go.SetActive(true);
        characters.Add(control);
        return control;
    }

    // Steps frames at the game's frame rate.
    public static void Run(float seconds)
    {
        float frame = 1f / AppConst.GameFrameRate;
        // The frame count is rounded, so a time that is not a whole number of frames gains or
        // loses part of one; at 60 frames a second, 190 s gives 11400 steps of 1/60 s.
        for (int i = 0, n = (int)System.Math.Round(seconds * AppConst.GameFrameRate); i < n; i++)
            EngineHost.Step(frame);
    }
}
