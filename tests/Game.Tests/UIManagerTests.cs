using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class UIManagerTests
{
    [Fact]
    public void A_panel_opens_by_name_under_the_UI_root_and_closes()
    {
        GameFixture.Scene();
        Transform root = GameObject.Find("UI").transform;
        AFUIManager.GetInstance().Close("toastpanel");
        GameFixture.Frames(1);
        int children = root.childCount;
        GameObject opened = null;
        object initParam = null;
        AFUIManager.GetInstance().OpenCommon("toastpanel", "hello", (AFUIManager.OpenCallBack)(go => opened = go), (go, p) => initParam = p);
        Assert.NotNull(opened);
        Assert.Same(root, opened.transform.parent);
        Assert.Equal("hello", initParam);

        AFUIManager.GetInstance().Close("toastpanel");
        GameFixture.Frames(1);
        Assert.True(opened == null);

        AFUIManager.GetInstance().OpenCommon("no such panel");
        Assert.Equal(children, root.childCount);
    }

    [Fact]
    public void The_afmenu_window_opens_and_closes_through_the_full_shield_delegates()
    {
        GameFixture.Init();
        AFUIManager.GetInstance().Close("afmenu");
        var hub = typeof(AFUIManager).GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
        var saved = System.Array.ConvertAll(hub, f => f.GetValue(AFUIManager.GetInstance()));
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
            for (int i = 0; i < hub.Length; i++) hub[i].SetValue(AFUIManager.GetInstance(), saved[i]);
        }
    }

    [Fact]
    public void The_afmenu_window_shows_a_menu_from_its_file_and_its_panel_hears_the_menu()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        var loopback = new LoopbackClient();
        try
        {
            AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("等级榜"));
            GameFixture.Frames(1);
            AfWindow window = AfWindowMgr.Instance.curWindow;
            Assert.Equal("等级榜", window.curMainMenu);
            Assert.Equal("等级榜", window.afMenuBg.titleLbl.text);
            Assert.NotNull(window.afContent.curContent.GetComponent<Ranking>());
            // the ranking panel heard its menu: it asks the server for the level chart's first page
            InterMsg.ByteArray request = loopback.Read();
            Assert.Equal(15184, request.readShort());
            Assert.Equal(100, request.readInt());
            Assert.Equal(0, request.readInt());

            // another menu of the same file (as the window's own menu buttons switch) replaces the panel
            window.Show(new FullShieldWindowMsg("好友"));
            GameFixture.Frames(1);
            Assert.Same(window, AfWindowMgr.Instance.curWindow);
            Assert.NotNull(window.afContent.curContent.GetComponent<Friends>());

            AFUIManager.GetInstance().Close("afmenu");
            GameFixture.Frames(1);
            Assert.Null(AfWindowMgr.Instance.curWindow);
        }
        finally
        {
            AFUIManager.GetInstance().Close("afmenu");
            loopback.Dispose();
        }
    }

    [Fact]
    public void A_red_point_from_the_server_lights_its_item_and_the_items_above_it_until_it_is_cleared()
    {
        GameFixture.Init();
        var notices = new NoticeSystem();
        var signIn = new GameObject("SignInRedPoint");
        var welfare = new GameObject("WelfareRedPoint");
        var mail = new GameObject("MailRedPoint");
        notices.Register("福利/签到奖励", signIn);
        notices.Register("福利", welfare);
        notices.Register("头像/邮件", mail);
        Assert.False(signIn.activeSelf || welfare.activeSelf || mail.activeSelf);

        notices.DataHandler(19, 1);    // the server's red point 19: the sign-in reward
        Assert.True(signIn.activeSelf && welfare.activeSelf);
        Assert.False(mail.activeSelf);

        notices.DataHandler(19, 0);
        Assert.False(signIn.activeSelf || welfare.activeSelf);
        foreach (GameObject go in new[] { signIn, welfare, mail }) Object.Destroy(go);
    }
}
