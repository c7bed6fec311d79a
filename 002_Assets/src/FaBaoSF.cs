/*
 * Shows another player's talisman. Init stores the target name, Start shows a loading tip and
 * requests that player's info, and reply message 12945 carries a player id. SetPlayerInfo uses
 * that id to fill labels, job sprites and level digits from the player's item at key -100. The
 * listener is active only while the object is enabled, and the loading tip is hidden on both the
 * success and the no-talisman path.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class FaBaoSF : CustomBehavior
{
    public List<UILabel> Param;
    public List<UISprite> CurLevel;
    public UISprite Icon;
    public UISprite Name;
    public UILabel DCMCSC;
    public OtherCharacterOption charaterOption;
    public GameObject Container;

    /// <summary>
    /// Set by Init; Start only logs when it is still null.
    /// </summary>
    private string targetName;

    void Start()
    {
        if (targetName == null)
            Debug.Log("empty character name");
        else
        {
            Global.uiMsgReceive.ShowLoadingTip(100, default(Vector3));
            Global.mInterClient.InfoPlayer(targetName);
        }
	}

    public override void Init(object param)
    {
        if (param == null)
        {
            // Without a parameter the last viewed character name is used; a non-string parameter
            // leaves targetName null through 'as'.
            targetName = OtherAttribute.lastCharacterName;
        }
        else
        {
            targetName = param as string;
        }
    }

    private void OnEnable()
    {
        ZalvaNo.MsgDispatch.AddListener(12945, UpdatePlayerShow);
    }

    private void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(12945, UpdatePlayerShow);
    }

    public void UpdatePlayerShow(object param)
    {
        Dictionary<object, object> info = param as Dictionary<object,object>;
        if (info != null)
        {
            uint thePlayerId = (uint)info["player_id"];
            SetPlayerInfo(thePlayerId);
        }
    }

    public void SetPlayerInfo(uint playerId)
    {
        InterMsg.InterGhost player = OtherAttribute.GetPlayer(playerId);
        if (!player.mInfoItems.ContainsKey(-100))
        {
            Global.uiMsgReceive.HideLoadingTip();
            Global.Alert("该玩家没有炼器");
            return;
        }
        charaterOption.SetData(player);
        // Label slots differ from FaBao: 0 is hp, 1 the ac range, 2 the job's attack range and 3
        // the mac range.
        InterMsg.InterItem item = (InterMsg.InterItem)player.mInfoItems[-100];
        int hp = item.mTalisman_hp;
        Param[0].text = hp.ToString();
        int myac = item.mTalisman_ac;
        int myac2 = item.mTalisman_acm;
        Param[1].text = myac + "-" + myac2;
        int mymac = item.mTalisman_mac;
        int mymac2 = item.mTalisman_macm;
        Param[3].text = mymac + "-" + mymac2;
        int job = player.mGhostJob;
        // Jobs outside 100 to 102 leave Param[2], both sprites and the attack label unchanged.
        if (job == 100)
        {
            int mydc = item.mTalisman_dc;
            int mydc2 = item.mTalisman_dcm;
            Param[2].text = mydc + "-" + mydc2;
            Icon.spriteName = "100";
            Name.spriteName = "pangu";
            DCMCSC.text = "物 攻";
        }
        else if (job == 101)
        {

            int mymc = item.mTalisman_mc;
            int mymc2 = item.mTalisman_mcm;
            Param[2].text = mymc + "-" + mymc2;
            Icon.spriteName = "101";
            Name.spriteName = "kunlun";
            DCMCSC.text = "魔 攻";
        }
        else if (job == 102)
        {
            int mysc = item.mTalisman_sc;
            int mysc2 = item.mTalisman_scm;
            Param[2].text = mysc + "-" + mysc2;
            Icon.spriteName = "102";
            Name.spriteName = "xuanyuan";
            DCMCSC.text = "道 攻";
        }
        int level = item.mTalisman_level;
        // Capped at 100, the highest level SetLevel draws.
        if (level > 100)
        {
            level = 100;
        }
        FaBaoUtil.SetLevel(CurLevel, level);
        Container.SetActive(true);

        Global.uiMsgReceive.HideLoadingTip();
    }
}
