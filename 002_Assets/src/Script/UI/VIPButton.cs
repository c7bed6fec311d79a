/*
 * Keeps VIP.VIPTIME and VIP.VIPTIMELIMIT current from the same two notifications the VIP panel
 * handles, so the statics update even when no panel instance exists. A VIP change also refreshes
 * the main character's displayed name.
 */
using UnityEngine;
using System.Collections.Generic;

public class VIPButton : MonoBehaviour
{

    void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(13489, Process_NOTIFY_VIP_CHANGE);
        ZalvaNo.MsgDispatch.AddListener(16266, Process_NOTIFY_IF_VIP);
    }

    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(13489, Process_NOTIFY_VIP_CHANGE);
        ZalvaNo.MsgDispatch.RemoveListener(16266, Process_NOTIFY_IF_VIP);
    }

    void Process_NOTIFY_IF_VIP(object param)
    {
        var proce = (Dictionary<object, object>)param;
        long curtick = System.DateTime.Now.ToUniversalTime().Ticks;
        VIP.VIPTIMELIMIT = (int)proce["level"];
        // Same formula as VIP: the limit minus seconds since login minus mLoadtime; no countdown
        // is started here.
        VIP.VIPTIME = VIP.VIPTIMELIMIT - (int)((curtick - Global.LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
    }

    void Process_NOTIFY_VIP_CHANGE(object param)
    {
        var proce = (Dictionary<object, object>)param;
        long curtick = System.DateTime.Now.ToUniversalTime().Ticks;
        VIP.VIPTIMELIMIT = (int)proce["level"];
        VIP.VIPTIME = VIP.VIPTIMELIMIT - (int)((curtick - Global.LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
        DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
    }
}
