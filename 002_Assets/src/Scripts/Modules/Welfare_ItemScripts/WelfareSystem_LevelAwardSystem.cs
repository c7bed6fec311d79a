/// <summary>The welfare panel's level rewards tab: a row's button asks the "FuLi" system for the reward at its index
/// (request 501; the activity-value tab's are 701 and 702, the others are numbered after its pattern).</summary>
public class WelfareSystem_LevelAwardSystem : CustomBehavior
{
    public void GetAward(int index)
    {
        Global.SendLuaMsg("FuLi", 501, new FuLiPackageMsg.Msg_C_S_Level_FuLi_LingQu { nIndex = index });
    }
}
