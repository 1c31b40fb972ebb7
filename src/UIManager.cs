/*
 * Opens, closes and orders UI panels by PanelName. The first time, a panel is loaded from the UI
 * prefab of the same name, instantiated under the Bottom, Middle or Top root below PanelRoot, and
 * cached in mPanelDic; later opens reuse it. mPanelSort keeps open panels in the order they were
 * last opened, so its last entry is the top panel. Close removes the panel from that order and
 * only deactivates the object, while CloseWithDestroy also destroys it and drops it from the
 * cache. Opening or closing UIStoryPanel pauses or resumes the thief game.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

//面板名称
public enum PanelName
{
    /// <summary>
    /// Means no panel; GetNowUITop returns it when nothing is open.
    /// </summary>
    None,   //一般作为缺省参数
    //以下名称和预制体的名称相同

    MainTaskPanel,
	ChatPanel,
    GuidePanel,
    PopupTipPanel,
    PopupTipDown,
    ResPromptPanel,
    HotSpotPanel,
    MissionPanel,
    ItemPanel,

    BuyResPanel,
    WarmUpPanel,
    ResetOptionPanel,
    SettingPanel,
    AboutUsPanel,
    CreditCardPanel,
    PrivacyPolicyPanel,

    DecorationLayerPanel,
    DecorationOptionPanel,
    DressUpLayerPanel,
    LocaleLayerPanel,
    PurchasePanel,
    AllMapPanel,
    ListOptionPanel,
    ColorChangePanel,
    MapLayerPanel,
    AnimalEnterListPanel,
    GardenEnterListPanel,
    GirdelOptionPanel,
    ShopLayerPanel,
    sceneview,
    ListOptionPanel2,
    BanOptionPanel,

	SingUpdatePanel,
	SingUpgradePanel,
	SingUpSeePanel,
	WarmUpTutorial,
    p573018levelup,
    UIUnLockPanel,
    DraCoPanel,				//标题
	DraCoInitPanel,			//初始化界面
	DraCoUnLocPanel,		//未解锁界面
	DraCoTuJianPanel,		//图鉴界面
	DraCoComListPanel,		//大图解锁完成情况预览详情
	DraCoCompleteListPanel,      //解锁完的列表
    DraCoComListPanel2,      //大图解锁完成情况预览详情

    p573018PlotPanel,

     Exp,
    PaintAssortment,
    RoleProperty,
    TaskDialoguePanelBubble,
    TaskDialoguePanelTwo,
    TipPrinter,
    TipNotice,
    TaskUILabelPanel,
    TipUnLock,

    UIStoryPanel,
}

public class UIManager : MSingleton<UIManager>
{
    /// <summary>
    /// 面板的跟节点
    /// </summary>
    public Transform mPanelRoot;

    /// <summary>
    /// Set to the same PanelRoot transform as mPanelRoot.
    /// </summary>
    public Transform mPopRoot;
    /// <summary>
    /// 第一层面板
    /// </summary>
    public Transform panelBottomRoot { get; private set; }
    /// <summary>
    /// 第二层落脚点
    /// </summary>
    public Transform panelMiddleRoot { get; private set; }
    /// <summary>
    /// 第三层落脚点
    /// </summary>
    public Transform panelTopRoot { get; private set; }

    /// <summary>
    /// Cache of created panels. An entry stays, even while its panel is hidden, until
    /// CloseWithDestroy.
    /// </summary>
    Dictionary<PanelName, BaseUIPanel> mPanelDic = new Dictionary<PanelName, BaseUIPanel>();
    //用于处理相互关系
    private List<PanelName> mPanelSort = new List<PanelName>();

    public UIManager()
    {

    }

    /// <summary>
    /// 面板对应的预设体放在路径;自动加载到场景中
    /// 先找预设体
    /// 设置父节点
    /// </summary>
    public override void Init()
    {
        base.Init();

        // Requires a GameObject named PanelRoot with children named Bottom, Middle and Top; any
        // child that is missing leaves its root null.
        mPanelRoot = GameObject.Find("PanelRoot").transform;
        panelBottomRoot = mPanelRoot.Find("Bottom");
        panelMiddleRoot = mPanelRoot.Find("Middle");
        panelTopRoot = mPanelRoot.Find("Top");

        mPopRoot = GameObject.Find("PanelRoot").transform;
    }

    /// <summary>
    /// 打开面板
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public BaseUIPanel Open(PanelName name,PanelRootLv lv, params object[] objs)
    {
        BaseUIPanel ui = null;
        if (mPanelDic.ContainsKey(name))
        {
            ui = mPanelDic[name];
        }
        else
        {
            GameObject go = MSingleton<ResourceManager>.Ins.Load<GameObject>(ResType.UI,name.ToString());
            // For PanelRootLv.None the panel is created under the bottom root, and ChangeRoot
            // below then moves it to the panel's own mNowRootLv.
            Transform root = GetRootByLv(lv);
            GameObject panelObj = GameObject.Instantiate(go, root);
            panelObj.name = go.name;
            ui = panelObj.GetComponent<BaseUIPanel>();
            // OnCreat runs only here, on first creation, and before Open.
            ui.OnCreat();
            if (!mPanelDic.ContainsKey(name))
            {
                mPanelDic.Add(name, ui);//缓存面板
            }
        }
        // Reopening a panel that is already open moves it to the end of the order.
        SetUIToSortTop(name);

        if (lv == PanelRootLv.None)
        {
            lv = ui.mNowRootLv;
        }
        // Reparenting happens on every Open, so a cached panel can appear on a different layer
        // than last time.
        ChangeRoot(ui.transform, lv);

        // The last sibling draws on top within its layer root.
        ui.transform.SetAsLastSibling();

        // Arguments are passed on only when there are some, so a call without them reaches the
        // parameterless Open.
        if (objs == null || objs.Length == 0)
        {
            ui.Open();
        }
        else
        {
            ui.Open(objs);    
        }
        return ui;
    }

    public BaseUIPanel Open(PanelName name, params object[] objs)
    {
        if(name == PanelName.UIStoryPanel)
        {
            MSingleton<StoryManager>.Ins.StartOrPauseThief(false);
        }
        return Open(name, PanelRootLv.None, objs);

    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    /// <param name="name"></param>
    public void Close(PanelName name,bool doAction = false)
    {
        if (name == PanelName.UIStoryPanel)
        {
            MSingleton<StoryManager>.Ins.StartOrPauseThief(true);
        }

        if (mPanelDic.ContainsKey(name))
        {
            BaseUIPanel ui = mPanelDic[name];
            // ui.Close runs only if the panel counts as open or doAction forces it, but the object
            // is deactivated either way.
            if(IsPanelOpen(name) || doAction)
                ui.Close();
            ui.gameObject.SetActive(false);
        }

        if (mPanelSort.Contains(name))
        {
            mPanelSort.Remove(name);
        }
    }

    /// <summary>
    /// The next Open of this name loads and instantiates the prefab again and calls OnCreat again.
    /// </summary>
    public void CloseWithDestroy(PanelName name)
    {
        Close(name);
        if (mPanelDic.ContainsKey(name))
        {
            var go = mPanelDic[name];
            GameObject.Destroy(go.gameObject);
            mPanelDic.Remove(name);
        }
    }

    /// <summary>
    /// 如果面板已打开则关闭
    /// </summary>
    /// <param name="name"></param>
    public void CloseIfOpen(PanelName name)
    {
        if(IsPanelOpen(name))
        {
            Close(name);
        }
    }

    public bool IsTop(PanelName name)
    {
        return GetNowUITop() == name;
    }

    /// <summary>
    /// For example, after opening A and then B, A is second from the top.
    /// </summary>
    public bool IsSecondTop(PanelName name)
    {
        if(mPanelSort.Count > 1)
            return mPanelSort[mPanelSort.Count-2] == name;
        return false;
    }

    public bool IsPanelOpen(PanelName name)
    {
        if (mPanelSort.Count > 0 && mPanelSort.Contains(name))
        {
            return true;
        }
        return false;
    }

    public PanelName GetNowUITop()
    {
        if (mPanelSort.Count > 0)
        {
            return mPanelSort[mPanelSort.Count - 1];
        }
        return PanelName.None;
    }

    public void ChangeRoot(Transform trans,PanelRootLv layer)
    {
        
        switch (layer)
        {
            case PanelRootLv.Bottom:
            // None shares the bottom root, matching GetRootByLv's fallback.
            case PanelRootLv.None:
                trans.SetParent(panelBottomRoot);
                break;
            case PanelRootLv.Middle:
                trans.SetParent(panelMiddleRoot);
                break;

            case PanelRootLv.Top:
                trans.SetParent(panelTopRoot);
                break;
        }
    }

    public Transform GetRootByLv(PanelRootLv layer)
    {
        switch (layer)
        {
            case PanelRootLv.Bottom:
                return panelBottomRoot;

            case PanelRootLv.Middle:
                return panelMiddleRoot;

            case PanelRootLv.Top:
                return panelTopRoot;

        }
        return panelBottomRoot;
    }

    private void SetUIToSortTop(PanelName name)
    {
        if (mPanelSort.Contains(name))
        {
            mPanelSort.Remove(name);
        }
        mPanelSort.Add(name);
    }
}
