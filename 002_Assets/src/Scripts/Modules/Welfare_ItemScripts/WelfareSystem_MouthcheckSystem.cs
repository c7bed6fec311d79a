/// <summary>The welfare panel's monthly sign-in tab: a row's button asks the "FuLi" system for the reward at its index
/// (request 601; the activity-value tab's are 701 and 702, the others are numbered after its pattern).</summary>
public class WelfareSystem_MouthcheckSystem : CustomBehavior
{
    public void GetAward(int index)
    {
        Global.SendLuaMsg("FuLi", 601, new FuLiPackageMsg.Msg_C_S_FuLi_QiaoDao_LingQu { nIndex = index });
    }
}
