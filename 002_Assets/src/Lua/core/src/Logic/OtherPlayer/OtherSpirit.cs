/*
 * Shows another player's spirit levels and eight special equipment slots. Init stores the target
 * name. Start shows a loading tip and asks the server for that player's info. While the component
 * is enabled, the reply event leads to SetPlayerEquip, which fills the labels, the job sprites,
 * the slots and the option panel, and then hides the loading tip.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using Common;
using InterMsg;

public class OtherSpirit : CustomBehavior
{
    public EquipItem equip1;
    public EquipItem equip2;
    public EquipItem equip3;//法器
    public EquipItem equip4;//披风
    public EquipItem equip5;
    public EquipItem equip6;
    public EquipItem equip7;
    public EquipItem equip8;//护腿
    public OtherCharacterOption charaterOption;
    public UILabel labelAcLevel;
    public UILabel labelAcMaxLevel;
    public UILabel labelAllAttackLevel;
    public UILabel labelMacLevel;
    public UILabel labelMacMaxLevel;
    public UILabel labelAttackLevel;
    public UILabel labelHpLevel;
    public UILabel labelLevel;
    public UISprite gezhonggongSprite;
    public UISprite gezhonggongMaxSprite;
    /// <summary>
    /// Name whose info is requested; it must be set by Init before Start runs.
    /// </summary>
    private string targetName;

    void Start()
    {
        // With no name, no request is sent and the loading tip is never shown.
        if (targetName == null)
        {
            Debug.Log("empty character name");
            return;
        }
        Global.uiMsgReceive.ShowLoadingTip(100);
        Global.mInterClient.InfoPlayer(targetName);
    }

    override public void Init(object param)
    {
        // A null param falls back to OtherAttribute.lastCharacterName. A param that is not a
        // string becomes null through as, and Start then sends nothing.
        if (param == null)
        {
            targetName = OtherAttribute.lastCharacterName;
        }
        else
        {
            targetName = param as string;
        }
    }

    void OnEnable()
    {
        ZalvaNo.MsgDispatch.AddListener((int)AppMsgName.UI.AM_UPDATE_RANKING_PLAYERSHOW, UpdatePlayerShow);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener((int)AppMsgName.UI.AM_UPDATE_RANKING_PLAYERSHOW, UpdatePlayerShow);
    }

    /// <summary>
    /// Reads player_id from the event dictionary and unboxes it straight to uint, so the event must
    /// carry a uint under that key.
    /// </summary>
    public void UpdatePlayerShow(object param)
    {
        Dictionary<object, object> dic = param as Dictionary<object, object>;
        if (dic == null)
        {
            return;
        }
        uint player_id = (uint)dic[(object)"player_id"];
        SetPlayerEquip(player_id);
    }

    /// <summary>
    /// Maps a negative equipment position key to its slot; the mapping does not follow field order,
    /// for example -30 maps to equip3 and -36 to equip1. Any unlisted position returns null and
    /// that item is skipped.
    /// </summary>
    private EquipItem GetPosEquip(int pos)
    {
        UnityEngine.Debug.Log(pos);
        EquipItem ei = null;
        switch (pos)
        {
            case POS_Fa_Qi:
                ei = equip3;
                break;
            case POS_Pi_Feng:
                ei = equip4;
                break;
            case POS_Yu_Pei:
                ei = equip7;
                break;
            case POS_Mian_Ju:
                ei = equip1;
                break;
            case POS_Hu_Jian:
                ei = equip2;
                break;
            case POS_Ban_Zhi:
                ei = equip5;
                break;
            case POS_Nei_Jia:
                ei = equip6;
                break;
            case POS_Hu_Tui:
                ei = equip8;
                break;
        }
        return ei;
    }

    /// <summary>
    /// Resets all eight slots with Init, so any slot the next player has no item for does not keep
    /// the previous player's item.
    /// </summary>
    public void SetAllEquipEmpty()
    {
        equip1.Init();
        equip2.Init();
        equip3.Init();
        equip4.Init();
        equip5.Init();
        equip6.Init();
        equip7.Init();
        equip8.Init();
    }

    public const int POS_Fa_Qi = -30;//法器
    public const int POS_Pi_Feng = -32;//披风
    public const int POS_Yu_Pei = -34; //玉佩
    public const int POS_Mian_Ju = -36;//面具
    public const int POS_Hu_Jian = -38;//护肩
    public const int POS_Ban_Zhi = -40;//绑指
    public const int POS_Nei_Jia = -42;//内甲
    public const int POS_Hu_Tui = -44;//护腿


    /// <summary>
    /// Fills the view from the cached player entry: spirit level labels, job-specific sprites, then
    /// one slot per item in mInfoItems.
    /// </summary>
    public void SetPlayerEquip(uint playerId)
    {
        SetAllEquipEmpty();
        InterGhost player = OtherAttribute.GetPlayer(playerId);

        labelLevel.text = player.yuanshenlevel.ToString();
        labelHpLevel.text = player.yuanshenhplevel.ToString();
        labelAcLevel.text = player.yuanshenaclevel.ToString();
        labelAcMaxLevel.text = player.yuanshenacmaxlevel.ToString();
        labelMacLevel.text = player.yuanshenmaclevel.ToString();
        labelMacMaxLevel.text = player.yuanshenmacmaxlevel.ToString();
        labelAttackLevel.text = player.yuanshenpower1level.ToString();
        labelAllAttackLevel.text = player.yuanshenpower2level.ToString();
        // Only the three listed jobs change the sprites; any other job keeps the previous sprite
        // names.
        switch (player.mGhostJob)
        {
            case (int)(AppMsgName.Char_Job.CJ_WARRIOR):
                gezhonggongSprite.spriteName = "wugong";
                gezhonggongMaxSprite.spriteName = "wugong1";
                break;
            case (int)(AppMsgName.Char_Job.CJ_HUNTER):
               gezhonggongSprite.spriteName = "mogong";
               gezhonggongMaxSprite.spriteName = "mogong1";
                break;
            case (int)(AppMsgName.Char_Job.CJ_MASTER):
                gezhonggongSprite.spriteName = "daogong";
                gezhonggongMaxSprite.spriteName = "daogong1";
                break;
        }

        // Each key is unboxed to int as a position, and each value is cast with as, so a non-item
        // value reaches SetEquipInfo as null.
        foreach (object key in player.mInfoItems.Keys)
        {
            int apos = (int)key;
            InterItem pToo11 = player.mInfoItems[key] as InterItem;
            EquipItem equipment = GetPosEquip(apos);
            if (equipment != null)
            {
                equipment.SetEquipInfo(pToo11);
            }
        }
        charaterOption.SetData(player);
        // Ends the loading tip that Start showed when it sent the request.
        Global.uiMsgReceive.HideLoadingTip();
    }
}
