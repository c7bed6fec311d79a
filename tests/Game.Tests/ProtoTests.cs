using System.IO;
using Xunit;

public class ProtoTests
{
    [Fact]
    public void A_boss_list_reply_reads_back_through_ProtoDeserialize_with_every_field()
    {
        var sent = new Boss.Msg_S_C_Boss_List();
        sent.bosslist.Add(new Boss.sBossInfo { strBossName = "赤月恶魔", nBossId = 7, nHaveBoss = 1, nLevel = 60, nUpdateTime = 3600, nID = 11 });
        sent.bosslist.Add(new Boss.sBossInfo { strBossName = "沃玛教主", nBossId = 8, nHaveBoss = 0, nLevel = 40, nUpdateTime = -1, nID = 12 });
        var stream = new MemoryStream();
        ProtoBuf.Serializer.Serialize(stream, sent);
        stream.Position = 0;

        Boss.Msg_S_C_Boss_List got = Global.ProtoDeserialize<Boss.Msg_S_C_Boss_List>(stream);

        Assert.Equal(2, got.bosslist.Count);
        Boss.sBossInfo b = got.bosslist[1];
        Assert.Equal(new object[] { "沃玛教主", 8, 0, 40, -1, 12 }, new object[] { b.strBossName, b.nBossId, b.nHaveBoss, b.nLevel, b.nUpdateTime, b.nID });
        Assert.Equal("赤月恶魔", got.bosslist[0].strBossName);
    }
}
