/*
 * Plays a particle click effect at the pointer on each left mouse release and converts screen
 * positions to UI anchored positions. Init reads the main canvas's CanvasScaler reference
 * resolution and computes rate, the factor from screen pixels to reference-resolution units, which
 * both Update and WorldToAnchor multiply by. The effect object is created on first use under
 * UIManager's top panel root, so UIManager must be initialised first.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIClickEffectManager : MSingleton<UIClickEffectManager>{

    private GameObject clickEffect;
    private bool openClickEffect = false;
    public Vector2 rate;
    public static float w = 1280;
    public static float h = 720;

    public UIClickEffectManager()
    {

    }

    public override void Init()
    {
        base.Init();

        openClickEffect = true;

        //获取游戏设计的ui宽高    这里如果屏幕填充方式改变 需要做修改

        CanvasScaler cs = MSingleton<GameMainManager>.Ins.allUIRoot.GetComponent<CanvasScaler>();
        var size = cs.referenceResolution;
        w = size.x;
        h = size.y;

        // Match 0 scales both axes by the width ratio and match 1 by the height ratio. For
        // example, 1280x720 on a 1920x1080 screen with match 0 gives 0.667 on both axes. Any value
        // in between uses each axis's own ratio. rate is computed only here, so later screen-size
        // changes are not picked up.
        if (cs.matchWidthOrHeight == 0)
            rate = new Vector2(size.x / Screen.width, size.x / Screen.width);
        else if (cs.matchWidthOrHeight == 1)
            rate = new Vector2(size.y / Screen.height, size.y / Screen.height);
        else
            rate = new Vector2(size.x / Screen.width, size.y / Screen.height);      
    }

    public void OpenOrCloseClickEffect(bool b)
    {
        openClickEffect = b;
    }

    public GameObject GetClickEffect()
    {
        if (clickEffect == null)
        {
            clickEffect = MSingleton<ResourceManager>.Ins.LoadAndCreatGameObj(ResType.Effect, "ClickEffect",false,null);
            clickEffect.transform.SetParent(MSingleton<UIManager>.Ins.panelTopRoot);
            clickEffect.transform.localScale = Vector3.one;
        }
        return clickEffect;
    }

    void Update()
    {
        if (!openClickEffect)
        {
            return;
        }
        // Fires on release rather than press. The effect is a single reused object, so a new click
        // restarts it at the new spot.
        if (Input.GetMouseButtonUp(0))
        {
            var cEff = GetClickEffect();
            cEff.SetActive(true);
            cEff.GetComponent<ParticleSystem>().Play();

            var position = new Vector2(Input.mousePosition.x * rate.x, Input.mousePosition.y * rate.y);
            cEff.GetComponent<RectTransform>().anchoredPosition = position;
        }
    }

    /// <summary>
    /// 所有的场景物体坐标转成UI上对应的坐标
    /// </summary>
    /// <param name="worldobj"></param>
    /// <returns></returns>
    public Vector2 WorldToAnchor(GameObject worldobj)
    {
        // Assigning to a Vector2 drops the depth (z) that WorldToScreenPoint returns.
        Vector2 pos = MSingleton<GameMainManager>.Ins.mSceneMainCamera.WorldToScreenPoint(worldobj.transform.position);

        pos.x = pos.x * MSingleton<UIClickEffectManager>.Ins.rate.x;
        pos.y = pos.y * MSingleton<UIClickEffectManager>.Ins.rate.y;

        return pos;
    }
}
