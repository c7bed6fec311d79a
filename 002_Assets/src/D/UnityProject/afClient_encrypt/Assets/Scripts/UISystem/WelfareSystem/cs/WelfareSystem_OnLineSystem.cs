using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;

/// <summary>The welfare panel's online rewards tab: it asks the "FuLi" system for the rewards of the time online and makes
/// a row a reward; a row's button asks for the reward at its index. Its requests and reply follow the activity-value
/// tab's pattern (701 its view, 702 its claim, reply 71 on window 10027): 301, 302 and 31.</summary>
public class WelfareSystem_OnLineSystem : CustomBehavior
{
    public GameObject ItemPrefab;
    public Transform ItemPartent;

    List<WelfareSystem_OnLineSystem_Item> Items = new List<WelfareSystem_OnLineSystem_Item>();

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
        Global.SendLuaMsg("FuLi", 301, string.Empty);
    }

    void MsgRecive(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        if ((int)dict["windowid"] != 10027 || (int)dict["talkid"] != 31)
        {
            return;
        }
        FuLiPackageMsg.Msg_S_C_Online_View view = Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_Online_View>((Stream)dict["msg"]);
        WelfareRows.Fill(view.listLimit, Items, ItemPrefab, ItemPartent, (row, award, i) => row.Init(award, i, this), row => row.ActiveStateUpdate(false));
    }

    public void AwardGet(int index)
    {
        Global.SendLuaMsg("FuLi", 302, new FuLiPackageMsg.Msg_C_S_FuLi_Online_LingQu { nIndex = index });
    }
}
