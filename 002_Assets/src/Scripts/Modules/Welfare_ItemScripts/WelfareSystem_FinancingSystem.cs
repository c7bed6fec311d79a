using System.Collections.Generic;
using System.IO;

/// <summary>The welfare panel's fund tab: a row a reward of the fund by level; a row's button asks for the reward at
/// its index. Its view 401, reply 41, claim 402.</summary>
public class WelfareSystem_FinancingSystem : WelfareTab
{
    List<WelfareSystem_FinancingSystem_Item> Items = new List<WelfareSystem_FinancingSystem_Item>();

    protected override int ViewRequest { get { return 401; } }
    protected override int ViewReply { get { return 41; } }

    protected override void Show(Stream view)
    {
        Fill(Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_Fund_View>(view).listLimit, Items, (row, reward, i) => row.Init(reward, i, this), row => row.ActiveStateUpdate(false));
    }

    public void Btn_AwardGetClick(int index)
    {
        Global.SendLuaMsg("FuLi", 402, new FuLiPackageMsg.Msg_C_S_FuLi_Fund_LingQu { nIndex = index });
    }
}
