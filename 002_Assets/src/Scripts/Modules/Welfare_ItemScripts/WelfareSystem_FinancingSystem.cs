/// <summary>The welfare panel's fund tab: a row's button asks the "FuLi" system for the reward at its index
/// (request 401; the activity-value tab's are 701 and 702, the others are numbered after its pattern).</summary>
public class WelfareSystem_FinancingSystem : CustomBehavior
{
    public void Btn_AwardGetClick(int index)
    {
        Global.SendLuaMsg("FuLi", 401, new FuLiPackageMsg.Msg_C_S_FuLi_Fund_LingQu { nIndex = index });
    }
}
