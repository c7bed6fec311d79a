/*
 * Shows another player's card and mount view. It follows the same sequence as OtherAttribute: Init
 * picks the target name, Start requests that player's info, and message 12945 carries the player
 * id, which is resolved through OtherAttribute.GetPlayer.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;
using System.Collections.Generic;

public class OtherMount : CustomBehavior
{
    private string targetName;

    public DrawMount draw;
    public tk2dSprite target;
    //动态显示装备
    public List<EquipItem> items;
    //玩家
    public OtherCharacterOption charaterOption;
    public UISprite level;
    
    public UILabel namelabel;   

    public override void Init(object param)
    {
        if (param == null)
        {
            // Reads the name remembered by OtherAttribute but never updates it.
            targetName = OtherAttribute.lastCharacterName;
        }
        else
        {
            targetName = param as string;
        }
    }
    private void Start()
    {
        if (targetName == null)
        {
            Debug.Log("empty character name");
        }
        else
        {
            Global.mInterClient.InfoPlayer(targetName);
        }
    }

    private void OnEnable()
    {
        MsgDispatch.AddListener(12945,
                new System.Action<object>(UpdateMountShow));
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(12945,
                new System.Action<object>(UpdateMountShow));
    }

    public void UpdateMountShow(System.Object param)
    {
        Dictionary<object, object> d_t = param as Dictionary<object, object>;

        if (d_t != null)
        {
            uint nPlayerId = (uint)d_t["player_id"];
            SetPlayerEquip(nPlayerId);
        }
    }
    public void SetPlayerEquip(uint playerId)
    {
       
        InterGhost toPlayerIG = OtherAttribute.GetPlayer(playerId);
        // The card is filled before the mount is read; a player without mount data stops here.
        charaterOption.SetData(toPlayerIG);

        //坐骑
        InterMount mount = toPlayerIG.mInfoMounts;
        if (mount == null)
        {
            return;
        }
    }
    private void SetMountEquipIcon(InterGhost interGhost)
    {
        
        // Routes items at the four mount positions to their item widgets and skips all other
        // positions.
        foreach (int pos in interGhost.mInfoItems.Keys)
        {
            InterItem it = interGhost.mInfoItems[pos] as InterItem;

            EquipItem eq = GetPosEquip(pos);
            if (eq != null)
            {
                eq.SetEquipInfo(it);

            }
        }
    }

    private EquipItem GetPosEquip(int pos)
    {
        // Position -122 maps to items[0], and so on in steps of 2 up to -128 for items[3], so
        // items needs at least four entries.
        EquipItem temp = null;
        switch (pos)
        {
            case -122:
                temp = items[0];
                break;
            case -124:
                temp = items[1];
                break;
            case -126:
                temp = items[2];
                break;
            case -128:
                temp = items[3];
                break;
            default:
                break;
        }
        return temp;
    }
 
}
