using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;

/// <summary>The welfare panel's level rewards tab: it asks the "FuLi" system for the level gifts and makes a row a gift; a
/// row's button asks for the reward at its index. Its requests and reply follow the activity-value tab's pattern
/// (701 its view, 702 its claim, reply 71 on window 10027): 501, 502 and 51.</summary>
public class WelfareSystem_LevelAwardSystem : CustomBehavior
{
    public GameObject ItemPrefab;
    public Transform ItemPartent;

    List<WelfareSystem_LevelAwardSystem_Item> Items = new List<WelfareSystem_LevelAwardSystem_Item>();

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
        Global.SendLuaMsg("FuLi", 501, string.Empty);
    }

    void MsgRecive(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        if ((int)dict["windowid"] != 10027 || (int)dict["talkid"] != 51)
        {
            return;
        }
        FuLiPackageMsg.Msg_S_C_LevelFuLi_Send_Item view = Global.ProtoDeserialize<FuLiPackageMsg.Msg_S_C_LevelFuLi_Send_Item>((Stream)dict["msg"]);
        WelfareRows.Fill(view.listLimit, Items, ItemPrefab, ItemPartent, (row, gift, i) => row.Init(gift, i, this), row => row.ActiveStateUpdate(false));
    }

    public void GetAward(int index)
    {
        Global.SendLuaMsg("FuLi", 502, new FuLiPackageMsg.Msg_C_S_Level_FuLi_LingQu { nIndex = index });
    }
}
