/*
 * Checks where and when the click effect plays on the top panel layer after a mouse release in the
 * town scene. The effect lands at the mouse position times the canvas rate, and switching the
 * effect off stops further plays. Also checks that the rate follows the canvas scaler's match
 * setting.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ClickEffectTests
{
    [Fact]
    public void MouseReleaseShowsTheEffectAtTheScaledPosition()
    {
        // A 640 by 480 screen makes the rate differ from 1. The finally block restores 1280 by 720
        // because the screen size is static and later tests see it.
        Screen.width = 640;
        Screen.height = 480;
        try
        {
            TownScene town = TestKit.Started();
            UIClickEffectManager effects = MSingleton<UIClickEffectManager>.Ins;
            Assert.Equal(new Vector2(2, 2), effects.rate);

            EngineHost.SetMousePosition(new Vector3(100, 50));
            EngineHost.ReleaseMouse();
            EngineHost.Step(0.1f);
            GameObject effect = GameObject.Find("ClickEffect");
            Assert.Same(MSingleton<UIManager>.Ins.panelTopRoot, effect.transform.parent);
            Assert.Equal(1, effect.GetComponent<ParticleSystem>().playCount);
            // With a rate of 2 on both axes, the mouse at (100, 50) maps to (200, 100).
            Assert.Equal(new Vector2(200, 100), effect.GetComponent<RectTransform>().anchoredPosition);

            effects.OpenOrCloseClickEffect(false);
            EngineHost.ReleaseMouse();
            EngineHost.Step(0.1f);
            Assert.Equal(1, effect.GetComponent<ParticleSystem>().playCount);

            var thing = TownScene.Child(null, "Thing", new Vector3(1, 1));
            Assert.Equal(new Vector2(736, 576), effects.WorldToAnchor(thing));

            CanvasScaler scaler = town.uiRoot.GetComponent<CanvasScaler>();
            scaler.matchWidthOrHeight = 1;
            // Init runs again after each scaler change so the rate is recomputed. Match 1 gives
            // 1.5 on both axes, while match 0.5 keeps 2 on x and takes 1.5 on y.
            effects.Init();
            Assert.Equal(new Vector2(1.5f, 1.5f), effects.rate);
            scaler.matchWidthOrHeight = 0.5f;
            effects.Init();
            Assert.Equal(new Vector2(2, 1.5f), effects.rate);
        }
        finally
        {
            Screen.width = 1280;
            Screen.height = 720;
        }
    }
}
