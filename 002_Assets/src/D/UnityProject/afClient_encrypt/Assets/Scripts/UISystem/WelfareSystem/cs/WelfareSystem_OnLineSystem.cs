using System.Collections.Generic;
using System.IO;

/// <summary>The welfare panel's online rewards tab: a row a reward of the time online; a row's button asks for the
/// reward at its index. Its view 301, reply 31, claim 302.</summary>
public class WelfareSystem_OnLineSystem : WelfareTab
{
    List<WelfareSystem_OnLineSystem_Item> Items = new List<WelfareSystem_OnLineSystem_Item>();

    protected override int ViewRequest { get { return 301; } }
    protected override int ViewReply { get { return 31; } }

    protected override void Show(Stream view)
    {
        Fill(Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_Online_View>(view).listLimit, Items, (row, award, i) => row.Init(award, i, this), row => row.ActiveStateUpdate(false));
    }

    public void AwardGet(int index)
    {
        Global.SendLuaMsg("FuLi", 302, new FuLiPackageMsg.Msg_C_S_FuLi_Online_LingQu { nIndex = index });
    }
}
