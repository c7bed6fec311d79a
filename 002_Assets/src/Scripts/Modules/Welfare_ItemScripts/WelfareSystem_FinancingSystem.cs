using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;

/// <summary>The welfare panel's fund tab: it asks the "FuLi" system for the fund's rewards by level and makes a row a
/// reward; a row's button asks for the reward at its index. Its requests and reply follow the activity-value tab's
/// pattern (701 its view, 702 its claim, reply 71 on window 10027): 401, 402 and 41.</summary>
public class WelfareSystem_FinancingSystem : CustomBehavior
{
    public GameObject ItemPrefab;
    public Transform ItemPartent;

    List<WelfareSystem_FinancingSystem_Item> Items = new List<WelfareSystem_FinancingSystem_Item>();

    void OnEnable()
    {
        MsgDispatch.AddListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
    }

    public override void Init(object param)
    {
        Global.SendLuaMsg("FuLi", 401, string.Empty);
    }

    void MsgRecive(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        if ((int)dict["windowid"] != 10027 || (int)dict["talkid"] != 41)
        {
            return;
        }
        FuLiPackageMsg.Msg_S_C_Fund_View view = Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_Fund_View>((Stream)dict["msg"]);
        WelfareRows.Fill(view.listLimit, Items, ItemPrefab, ItemPartent, (row, reward, i) => row.Init(reward, i, this), row => row.ActiveStateUpdate(false));
    }

    public void Btn_AwardGetClick(int index)
    {
        Global.SendLuaMsg("FuLi", 402, new FuLiPackageMsg.Msg_C_S_FuLi_Fund_LingQu { nIndex = index });
    }
}
