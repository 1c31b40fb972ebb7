/*
 * Checks how UIManager places panels on the bottom or top layer and reuses a single cached
 * instance per panel. It also checks how the manager tracks the top panels and ignores a second
 * Close unless forced. A panel is built anew after CloseWithDestroy. RecordingPanel serves as the
 * TipNotice panel and counts the calls it gets, and a second test checks the panel lookup helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The panel of the test prefab UI/TipNotice: records what UIManager told it.
public class RecordingPanel : BaseUIPanel
{
    /// <summary>
    /// Close and Release only bump these counts and do not call the base methods.
    /// </summary>
    public int closed, released;
    public object[] args;

    public override void Open(params object[] objs)
    {
        // Kept before base.Open so the test sees exactly what UIManager passed; an Open with no
        // extra arguments leaves it null.
        args = objs;
        base.Open(objs);
    }

    public override void Close() => closed++;

    protected override void Release() => released++;
}

public class PanelTests
{
    [Fact]
    public void PanelsOpenOntoTheirLayerAreCachedOrderedAndClosed()
    {
        TestKit.Started();
        UIManager ui = MSingleton<UIManager>.Ins;

        var tip = (RecordingPanel)ui.Open(PanelName.TipNotice);
        // With no layer given, the panel goes under the bottom root. Opening it again with Top
        // returns the same instance and moves it to the top root.
        Assert.Same(ui.panelBottomRoot, tip.transform.parent);
        Assert.Null(tip.args);
        Assert.Same(tip, ui.Open(PanelName.TipNotice, PanelRootLv.Top, "x"));
        Assert.Same(ui.panelTopRoot, tip.transform.parent);
        Assert.Equal(new object[] { "x" }, tip.args);

        ui.Open(PanelName.UIStoryPanel, new List<UIStoryData.Param> { new UIStoryData.Param { content = "Hi" } }, false);
        Assert.True(ui.IsTop(PanelName.UIStoryPanel));
        Assert.True(ui.IsSecondTop(PanelName.TipNotice));
        ui.Open(PanelName.TipNotice, PanelRootLv.Bottom);
        Assert.Equal(PanelName.TipNotice, ui.GetNowUITop());
        // Reopening UIStoryPanel on the bottom layer places it after TipNotice, as the bottom
        // root's second child.
        ui.Open(PanelName.UIStoryPanel, PanelRootLv.Bottom, new List<UIStoryData.Param> { new UIStoryData.Param() }, false);
        Assert.Same(ui.panelBottomRoot.GetChild(1), GameObject.Find("UIStoryPanel").transform);

        ui.Close(PanelName.TipNotice);
        Assert.Equal(1, tip.closed);
        Assert.False(tip.gameObject.activeSelf);
        Assert.False(ui.IsPanelOpen(PanelName.TipNotice));
        // A second Close on a closed panel changes nothing; passing true forces Close to run
        // again.
        ui.Close(PanelName.TipNotice);
        Assert.Equal(1, tip.closed);
        ui.Close(PanelName.TipNotice, true);
        Assert.Equal(2, tip.closed);

        ui.CloseIfOpen(PanelName.UIStoryPanel);
        Assert.Equal(PanelName.None, ui.GetNowUITop());
        Assert.False(ui.IsSecondTop(PanelName.TipNotice));

        ui.Open(PanelName.TipNotice);
        // CloseWithDestroy calls Close and then Release, and the destroyed panel compares equal to
        // null, so the next Open returns a new instance.
        ui.CloseWithDestroy(PanelName.TipNotice);
        Assert.Equal(3, tip.closed);
        Assert.Equal(1, tip.released);
        Assert.True(tip == null);
        Assert.NotSame(tip, ui.Open(PanelName.TipNotice));
    }

    [Fact]
    public void PanelHelpersFindTheirControls()
    {
        TestKit.Started();
        BaseUIPanel tip = MSingleton<UIManager>.Ins.Open(PanelName.TipNotice);

        // Lookups return null for a missing child name or a null parent. GetOrAddComponent adds
        // the Image once and returns that same one afterwards.
        Assert.Equal("Label", tip.GetGameObject("Label").name);
        Assert.Null(tip.GetGameObject("Missing"));
        Assert.Null(tip.GetTransform("Label", null));
        Assert.NotNull(tip.GetComponent<Text>("Label"));
        Assert.Null(tip.GetComponent<Image>("Label"));
        Image image = tip.GetOrAddComponent<Image>(tip.GetGameObject("Label"));
        Assert.Same(image, tip.GetOrAddComponent<Image>(tip.GetGameObject("Label")));
    }
}
