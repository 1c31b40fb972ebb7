using UnityEngine;

/// <summary>
/// The scene's main object: starts the managers and ticks the timers each frame.
/// </summary>
public class GameMainManager : MSingleton<GameMainManager>
{
    public GameObject allUIRoot;
    public Camera mSceneMainCamera;

    void Start()
    {
        Init();
        MSingleton<UIManager>.Ins.Init();
        MSingleton<UIStoryManager>.Ins.Init();
        MSingleton<UIClickEffectManager>.Ins.Init();
    }

    void Update()
    {
        TimerDispatcher.Tick();
    }
}
