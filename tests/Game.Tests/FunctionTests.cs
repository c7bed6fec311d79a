using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZalvaNo;

public class FunctionTests
{
    [Fact]
    public void A_function_opens_at_the_level_the_server_gives_its_id_and_the_UI_is_told_once()
    {
        GameFixture.Init();
        GameObject net = new GameObject("Network");
        Global.mInterClient = net.AddComponent<InterClient>();
        Global.mInterClient.mMainCharacter.mLevel = 20;
        var opened = new List<string>();
        System.Action<object> onOpen = p => opened.Add(((FunctionManager.Fun)p).name);
        MsgDispatch.AddListener(FunctionManager.MSG_FUNCTION_OPEN, onOpen);
        try
        {
            FunctionManager.Instance.Clear();
            FunctionManager.Instance.Init("2_30;1_10");
            GameFixture.Frames(1);
            Assert.Equal(new[] { "炼器" }, opened);
            Assert.False(FunctionManager.Instance.CheckActive("锻造", false));

            Global.mInterClient.mMainCharacter.mLevel = 30;
            FunctionManager.Instance.OnLevelChange();
            FunctionManager.Instance.OnLevelChange();
            GameFixture.Frames(1);
            Assert.Equal(new[] { "炼器", "锻造" }, opened);
            Assert.True(FunctionManager.Instance.CheckActive("锻造", false));

            FunctionManager.Instance.ServerCloseFunction("锻造");
            Assert.False(FunctionManager.Instance.CheckActive("锻造", false));
        }
        finally
        {
            MsgDispatch.RemoveListener(FunctionManager.MSG_FUNCTION_OPEN, onOpen);
            FunctionManager.Instance.Clear();
            DisplayGround.FunctionLevel.Clear();   // the levels it gave
            Global.mInterClient = null;
            Object.Destroy(net);
            GameFixture.Frames(1);
        }
    }
}
