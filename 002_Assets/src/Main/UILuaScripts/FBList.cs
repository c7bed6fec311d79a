/*
 * One dungeon list entry: clicking it sends its copy ID to the Lua DailyCopy handler under code
 * 100 to request that copy's details.
 */
using UnityEngine;

public class FBList : MonoBehaviour
{
    public string mFBID;
    public UILabel mAwardNameLab;
    public UILabel mLevelLimitLab;
    public UILabel mLeftTimesLab;
    public UILabel mFBNameLab;

    public void FBClick()
    {
        DailyCopy.Msg_C_S_GetCopyDetailInfo msg = new DailyCopy.Msg_C_S_GetCopyDetailInfo();
        msg.strCopyId = this.mFBID;
        Global.SendLuaMsg<DailyCopy.Msg_C_S_GetCopyDetailInfo>("DailyCopy",100,msg);
    }
}
