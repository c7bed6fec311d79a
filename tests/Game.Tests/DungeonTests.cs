using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The dungeon panels as the server's lua replies fill them.</summary>
public class DungeonTests
{
    [Fact]
    public void The_offline_hook_places_come_from_the_server_with_its_choice_and_only_open_places_can_be_chosen()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var go = new GameObject("OfflineHook");
            go.SetActive(false);
            OfflineHookUIPanel panel = go.AddComponent<OfflineHookUIPanel>();
            Resources.BlankArt(panel);
            panel.m_prefab_hookItem = new GameObject("HookItem").AddComponent<OfflineHookItem>();
            Resources.BlankArt(panel.m_prefab_hookItem);
            go.SetActive(true);
            try
            {
                var view = new LxgjMsg.Msg_S_C_Lxgj_View { nIndex = 2 };
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Cave", bCanIn = true, strOpenStr = "", strAwardStr = "exp" });
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Temple", bCanIn = true, strOpenStr = "", strAwardStr = "exp" });
                view.roomInfoList.Add(new LxgjMsg.sLgfInfo { strName = "Abyss", bCanIn = false, strOpenStr = "Lv 60", strAwardStr = "exp" });
                loopback.SendLua(10051, 100, view);
                OfflineHookItem[] items = null;
                Assert.True(GameFixture.FramesUntil(() => (items = panel.m_hookItemRoot.GetComponentsInChildren<OfflineHookItem>()).Length == 3));
                Assert.Equal(new[] { "Cave", "Temple", "Abyss" }, items.Select(i => i.m_lbl_name.text));
                Assert.Equal("Lv 60", items[2].m_lbl_condition.text);
                Assert.True(items[2].m_lock.activeSelf);
                Assert.Equal(new[] { false, true, false }, items.Select(i => i.m_select.activeSelf));

                items[2].gameObject.SendMessage("OnClick");
                Assert.Equal(new[] { false, true, false }, items.Select(i => i.m_select.activeSelf));
                items[0].gameObject.SendMessage("OnClick");
                Assert.Equal(new[] { true, false, false }, items.Select(i => i.m_select.activeSelf));
            }
            finally
            {
                Object.Destroy(go);
            }
        }
    }
}
