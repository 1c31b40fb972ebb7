using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 剧情面板 Shows the story lines of one step one at a time; a click shows the next, and after the
/// last the panel closes.
/// </summary>
public class UIStoryPanel : BaseUIPanel
{
    private Text mContent;
    private List<UIStoryData.Param> mStorys;
    private int mIndex;

    public override void OnCreat()
    {
        base.OnCreat();
        mContent = GetComponent<Text>("Content");
        InitEvent(transform);
    }

    //objs: 剧情列表, 是否使用动画
    public override void Open(params object[] objs)
    {
        mStorys = (List<UIStoryData.Param>)objs[0];
        mIndex = 0;
        ShowStory();
        base.Open(objs);
    }

    public override void OnEventListener(GameObject obj)
    {
        base.OnEventListener(obj);
        mIndex++;
        if (mIndex < mStorys.Count)
        {
            ShowStory();
        }
        else
        {
            MSingleton<UIManager>.Ins.Close(PanelName.UIStoryPanel);
        }
    }

    private void ShowStory()
    {
        mContent.text = mStorys[mIndex].content;
    }
}
