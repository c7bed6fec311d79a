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
}
