using System.Collections.Generic;
using System.IO;

/// <summary>The welfare panel's level rewards tab: a row a level gift; a row's button asks for the reward at its index.
/// Its view 501, reply 51, claim 502.</summary>
public class WelfareSystem_LevelAwardSystem : WelfareTab
{
    List<WelfareSystem_LevelAwardSystem_Item> Items = new List<WelfareSystem_LevelAwardSystem_Item>();

    protected override int ViewRequest { get { return 501; } }
    protected override int ViewReply { get { return 51; } }

    protected override void Show(Stream view)
    {
        Fill(Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_LevelFuLi_Send_Item>(view).listLimit, Items, (row, gift, i) => row.Init(gift, i, this), row => row.ActiveStateUpdate(false));
    }

    public void GetAward(int index)
    {
        Global.SendLuaMsg("FuLi", 502, new FuLiPackageMsg.Msg_C_S_Level_FuLi_LingQu { nIndex = index });
    }
}
