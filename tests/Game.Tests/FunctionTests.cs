/*
 * Checks, through a loopback server, that a function opens once the character reaches the level
 * the server's lua reply assigns to its id, that a repeated level notice tells the UI only once,
 * and that the server's hide message deactivates it.
 */
using System.Collections.Generic;
using Xunit;
using ZalvaNo;

public class FunctionTests
{
    [Fact]
    public void A_function_opens_at_the_level_the_server_gives_its_id_and_the_UI_is_told_once()
    {
        GameFixture.Scene();
        var opened = new List<string>();
        // Only these two names are kept, so other functions opened for this level-20 character
        // stay out of the list.
        System.Action<object> onOpen = p => { string name = ((FunctionManager.Fun)p).name; if (name is "炼器" or "锻造") opened.Add(name); };
        MsgDispatch.AddListener(FunctionManager.MSG_FUNCTION_OPEN, onOpen);
        using (var loopback = new LoopbackClient())
        {
            try
            {
                loopback.SendCharacter("Hero", 20);
                FunctionManager.Instance.Clear();   // what the earlier tests' servers opened
                loopback.SendLua(10005, 11, "2_30;1_10");   // the server's open levels: the forge (2) at 30, the advancement (1) at 10
                Assert.True(GameFixture.FramesUntil(() => opened.Count == 1));
                Assert.Equal(new[] { "炼器" }, opened);
                Assert.False(FunctionManager.Instance.CheckActive("锻造", false));

                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyLevel, 30, 0u));
                // A duplicate notice; a second open would add "锻造" again.
                loopback.Send(WorldTests.Message(Cmd_s2c.cNotifyLevel, 30, 0u));
                Assert.True(GameFixture.FramesUntil(() => FunctionManager.Instance.CheckActive("锻造", false)));
                // Extra frames let any late second open reach the list before it is compared.
                GameFixture.Frames(2);
                Assert.Equal(new[] { "炼器", "锻造" }, opened);

                // the server hides it (window 10039, talk 12)
                loopback.SendLua(10039, 12, new OpenFrame.Msg_S_C_HideFrame_View { sHideIconId = "锻造", nIsShow = 0 });
                Assert.True(GameFixture.FramesUntil(() => !FunctionManager.Instance.CheckActive("锻造", false)));
            }
            finally
            {
                // Leaves the shared dispatcher and managers as later tests expect them.
                MsgDispatch.RemoveListener(FunctionManager.MSG_FUNCTION_OPEN, onOpen);
                FunctionManager.Instance.Clear();
                DisplayGround.FunctionLevel.Clear();   // the levels it gave
            }
        }
    }
}
