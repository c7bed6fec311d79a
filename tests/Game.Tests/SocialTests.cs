using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The social panels as the afmenu window shows them, over the data the server's replies keep.</summary>
public class SocialTests
{
    static Dictionary<object, object> Friend(string name, int title, int online, int level)
    {
        return new Dictionary<object, object>
        {
            { "name", name }, { "title", title }, { "online_state", online }, { "level", level }, { "gender", Global.GENDER_MALE },
            { "job", Global.JOB_WARRIOR }, { "comat_effectiveness", 1000 }, { "guildName", "" },
        };
    }

    [Fact]
    public void The_friends_menu_lists_the_friends_online_first_by_level_and_asks_the_server_to_refresh()
    {
        GameFixture.Scene();
        AFUIManager.GetInstance().Close("afmenu");
        using (var loopback = new LoopbackClient())
        {
            var friends = loopback.Client.mMainCharacter.mFriends;
            friends["a"] = Friend("Ann", 100, 1, 30);
            friends["b"] = Friend("Bob", 100, 0, 50);
            friends["c"] = Friend("Cid", 100, 1, 40);
            friends["d"] = Friend("Dan", 50, 1, 60);
            try
            {
                AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("好友"));
                GameFixture.Frames(1);
                Friends panel = AfWindowMgr.Instance.curWindow.afContent.curContent.GetComponent<Friends>();
                Assert.Equal(new[] { "Cid", "Ann", "Bob" }, panel.itemGrid.GetComponentsInChildren<FriendItem>(true).Select(i => i.playerName));
                Assert.Contains("3/50", panel.friendCount.text);
                Assert.Equal(14608, loopback.Read().readShort());   // the friend list's refresh (MSG_FRIEND_FRESH)
            }
            finally
            {
                friends.Clear();
                AFUIManager.GetInstance().Close("afmenu");
            }
        }
    }
}
