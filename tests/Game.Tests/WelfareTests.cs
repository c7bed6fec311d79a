using UnityEngine;
using Xunit;

/// <summary>The welfare tabs' rows as their tabs fill them, claiming through the "FuLi" lua system.</summary>
public class WelfareTests
{
    [Fact]
    public void A_level_gift_row_shows_its_rewards_and_claims_by_its_index_only_when_it_can()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var tab = new GameObject("LevelAward").AddComponent<WelfareSystem_LevelAwardSystem>();
            var row = GameFixture.Panel<WelfareSystem_LevelAwardSystem_Item>(r =>
                r.Items = new[] { GameFixture.Panel<NormalItemStruct>(), GameFixture.Panel<NormalItemStruct>() });
            GameObject go = row.gameObject;
            try
            {
                var gift = new FuLiPackageMsg.sLevelFuLiList { nLevel = 30, strBtn = "E" };
                gift.listItem.Add(new FuLiPackageMsg.sRewardsItemList { nId = 5001, nNum = 2, bBind = 1 });
                row.Init(gift, 3, tab);
                Assert.Equal("30级", row.CheckDayLabel.text);
                Assert.Equal(5001, row.Items[0].id);
                Assert.True(row.Items[0].Lock.activeSelf);
                Assert.False(row.Items[1].gameObject.activeSelf);
                Assert.True(row.BtnGetAward.activeSelf);

                row.BtnAwardGetClick();
                string system;
                int id;
                var claim = Global.ProtoDeserialize<FuLiPackageMsg.Msg_C_S_Level_FuLi_LingQu>(loopback.ReadLua(out system, out id));
                Assert.Equal(("FuLi", 501, 3), (system, id, claim.nIndex));

                // taken: the mark shows and a click claims nothing
                row.Init(new FuLiPackageMsg.sLevelFuLiList { nLevel = 30, strBtn = "O" }, 3, tab);
                Assert.False(row.BtnGetAward.activeSelf);
                Assert.Equal("icon_complete", row.GetAwardMark.spriteName);
                row.BtnAwardGetClick();
                Assert.True(loopback.Silent());
            }
            finally
            {
                Object.Destroy(go);
                Object.Destroy(tab.gameObject);
            }
        }
    }

    [Fact]
    public void A_cd_key_is_refused_when_empty_and_else_posted_with_the_name_and_server_and_a_used_one_shows_the_reply_s_message_a_good_one_refreshes_the_gifts()
    {
        GameFixture.Scene();
        int port;
        using (var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0)) { probe.Start(); port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port; probe.Stop(); }
        var web = new System.Net.HttpListener();
        web.Prefixes.Add("http://127.0.0.1:" + port + "/");
        web.Start();
        var posted = new System.Collections.Generic.List<string>();
        var replies = new System.Collections.Generic.Queue<string>(new[] { "ok({\"code\":0,\"msg\":\"激活码已使用\"})", "{\"code\":1,\"msg\":\"\"}" });
        System.Threading.Tasks.Task.Run(() =>
        {
            while (web.IsListening && replies.Count > 0)
            {
                System.Net.HttpListenerContext ctx = web.GetContext();
                bool gift = ctx.Request.Url.AbsolutePath.EndsWith("/gift");   // (the login's account check asks the same host)
                if (gift) posted.Add(ctx.Request.Url.AbsolutePath + " " + new System.IO.StreamReader(ctx.Request.InputStream).ReadToEnd());
                byte[] body = System.Text.Encoding.UTF8.GetBytes(gift ? replies.Dequeue() : string.Empty);
                ctx.Response.OutputStream.Write(body, 0, body.Length);
                ctx.Response.Close();
            }
        });
        string server = Global.server;
        Global.server = "http://127.0.0.1:" + port + "/client/login";
        DisplayMap.mServerId = "s1";
        string tip = null;
        System.Action<object> onTip = p => tip = (string)p;
        ZalvaNo.MsgDispatch.AddListener(LocalMsgType.SHOWALERT, onTip);
        AFUIManager.GetInstance().Close("afmenu");
        Jihuoma key = null;
        using (var loopback = new LoopbackClient())
        {
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("激活码兑换"));   // the welfare hall's CD-key
                Assert.True(GameFixture.FramesUntil(() => (key = Object.FindObjectOfType<Jihuoma>()) != null));
                loopback.Client.mMainCharacter.mName = "Hero";
                GameFixture.Frames(1);
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                GameFixture.Frames(1);
                Assert.Equal("请输入激活码", tip);
                Assert.Empty(posted);

                key.uiInput.value = " USED1 ";
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                Assert.True(GameFixture.FramesUntil(() => tip == "激活码已使用"));
                Assert.Equal("/client/gift name=Hero&code=USED1&serverid=s1", System.Uri.UnescapeDataString(posted[0]));

                key.uiInput.value = "GOOD1";
                UIEventListener.Get(key.jihuoBtn).onClick(key.jihuoBtn);
                loopback.Next(15216);   // the list asked again
            }
            finally
            {
                ZalvaNo.MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, onTip);
                Global.server = server;
                web.Close();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
