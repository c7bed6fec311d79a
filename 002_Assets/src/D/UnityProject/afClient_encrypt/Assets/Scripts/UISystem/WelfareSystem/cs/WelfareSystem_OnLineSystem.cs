/// <summary>The welfare panel's online rewards tab: a row's button asks the "FuLi" system for the reward at its index
/// (request 301; the activity-value tab's are 701 and 702, the others are numbered after its pattern).</summary>
public class WelfareSystem_OnLineSystem : CustomBehavior
{
    public void AwardGet(int index)
    {
        Global.SendLuaMsg("FuLi", 301, new FuLiPackageMsg.Msg_C_S_FuLi_Online_LingQu { nIndex = index });
    }
}
