using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UIManagerTests
{
    [Fact]
    public void A_panel_opens_by_name_under_the_UI_root_and_closes()
    {
        GameFixture.Init();
        var root = new GameObject("UI");
        try
        {
            GameObject opened = null;
            object initParam = null;
            AFUIManager.GetInstance().OpenCommon("toastpanel", "hello", (AFUIManager.OpenCallBack)(go => opened = go), (go, p) => initParam = p);
            Assert.NotNull(opened);
            Assert.Same(root.transform, opened.transform.parent);
            Assert.Equal("hello", initParam);

            AFUIManager.GetInstance().Close("toastpanel");
            GameFixture.Frames(1);
            Assert.True(opened == null);

            AFUIManager.GetInstance().OpenCommon("no such panel");
            Assert.Equal(0, root.transform.childCount);
        }
        finally
        {
            Object.Destroy(root);
            GameFixture.Frames(1);
        }
    }

    [Fact]
    public void The_afmenu_window_opens_and_closes_through_the_full_shield_delegates()
    {
        GameFixture.Init();
        var calls = new List<string>();
        AFUIManager.GetInstance().SetFullShiledOpenImpl(p => calls.Add("open " + ((FullShieldWindowMsg)p).menu));
        AFUIManager.GetInstance().SetFullShiledCloseImpl(all => calls.Add("close " + all));
        try
        {
            AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("背包", null, null));
            AFUIManager.GetInstance().Close("afmenu");
            AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("技能"));
            AFUIManager.GetInstance().CloseAllAfwindow();
            Assert.Equal(new[] { "open 背包", "close False", "open 技能", "close True" }, calls);
        }
        finally
        {
            AFUIManager.GetInstance().SetFullShiledOpenImpl(null);
            AFUIManager.GetInstance().SetFullShiledCloseImpl(null);
        }
    }
}
