/*
 * A base panel for the forge windows. Init finds the widgets by name, wires the tab and help
 * buttons, shows the player's currencies and splits the character's forgeable items into an
 * equipped list and a baggage list. Clicking a tab sets m_currentPage, calls the virtual
 * RefreshList that subclasses fill in, shows the matching number of empty slot backgrounds and
 * resets the pager. SetItems shows items in a pool of ForgeItem views and keeps m_showingEquips in
 * step with them so SelectSignPosition can find an item's view. Window messages reach the virtual
 * MsgReceive only when their windowid equals WINDOWID.
 */
using System;
using System.Collections.Generic;
using System.IO;
using InterMsg;
using UnityEngine;
using ZalvaNo;

public class ForgeUIPanel : CustomBehavior
{
    protected const int EquippedCount = 40;//装备背包大小
    protected const int BaggageCount = 80;//仓库大小
    /// <summary>
    /// Pages per tab come from slot count divided by this: 40/20 gives 2 pages for equipped and
    /// 80/20 gives 4 for baggage.
    /// </summary>
    protected const int EachPageCount = 20;
    
    //各标签赋值
    protected UILabel m_lbl_gameMoney;
    protected UILabel m_lbl_bGameMoney;
    protected UILabel m_lbl_coin;
    protected UILabel m_lbl_bCoin;
    
    protected UIGrid m_itemGrid;
    protected UIGrid m_itemBgGrid;
    
    public GameObject m_prefab_item;
    public GameObject m_prefab_itemBg;
    
    protected Transform m_itemRoot;
    protected Transform m_itemBgRoot;

    protected UISprite m_equipped_bg;
    protected UISprite m_baggage_bg;
    
    protected UIEventTrigger m_btn_equipped;
    protected UIEventTrigger m_btn_baggage;
    protected UIEventTrigger m_btn_help;

    protected PagePanel m_pagePanel;

    public Transform m_SelectSign;

    /// <summary>
    /// Parks the selection sign far off screen when nothing is selected.
    /// </summary>
    protected static Vector3 OutOfView = new Vector3(9999, 9999);
    protected Vector3 fxPosition;

    /// <summary>
    /// Pooled item views; index i shows m_showingEquips[i] for every active view.
    /// </summary>
    protected List<ForgeItem> m_uiEquips = new List<ForgeItem>();
    protected List<InterMsg.InterItem> m_showingEquips = new List<InterItem>();

    protected List<InterMsg.InterItem> m_baggageEquips = new List<InterItem>();
    protected List<InterMsg.InterItem> m_equippedEquips = new List<InterItem>();

    /// <summary>
    /// Pooled background slots created by SetEmpty.
    /// </summary>
    private List<GameObject> m_emptyItems = new List<GameObject>();

    /// <summary>
    /// -1 means no tab, 0 the equipped tab and 1 the baggage tab; Init resets it so the first tab
    /// click always refreshes.
    /// </summary>
    protected int m_currentPage = -1;

    protected string m_helpTitle = string.Empty;
    protected string m_helpText = string.Empty;

    protected string SYSTEM = "EquipForge";
    /// <summary>
    /// Only window messages carrying this windowid are forwarded to MsgReceive.
    /// </summary>
    protected int WINDOWID = 10009;

    protected virtual void Awake()
    {
        // The effect position is scaled by UI camera size and uiFactor so it lands at the same
        // spot at different resolutions.
        fxPosition = new Vector3(-176 * DisplayMap.UICameraSize * Global.uiFactor, 17 * DisplayMap.UICameraSize * Global.uiFactor);
        MsgDispatch.AddListener((int)ClientMsg.CLIENT_WINDOWTALKV2, new Action<object>(CommonLuaMsg));

        MsgDispatch.AddListener((int)InterAction.GameMoneyChange, new Action<object>(Process_GameMoneyChange));
    }

    protected virtual void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)ClientMsg.CLIENT_WINDOWTALKV2, new Action<object>(CommonLuaMsg));

        MsgDispatch.RemoveListener((int)InterAction.GameMoneyChange, new Action<object>(Process_GameMoneyChange));
    }

    public override void Init(object param)
    {
        base.Init(param);
        m_currentPage = -1;
        // Widgets must be found before InitStatic and InitButtonEvent use them, and the item lists
        // are built last.
        InitWidget();
        InitStatic();
        InitButtonEvent();

        //初始化赋值
        SetPlayerProperty(Global.mInterClient.mMainCharacter.mGameMoney, Global.mInterClient.mMainCharacter.mGameMoneyBind, Global.mInterClient.mMainCharacter.mVCoin, Global.mInterClient.mMainCharacter.mVCoinBind);

        TraversePlayerEquip();
    }

    protected virtual void InitWidget()
    {
        m_lbl_gameMoney = this.FindViewChild<UILabel>("GameMoney_Label");
        m_lbl_bGameMoney = this.FindViewChild<UILabel>("GameMoneyBind_Label");
        m_lbl_coin = this.FindViewChild<UILabel>("Coin_Label");
        m_lbl_bCoin = this.FindViewChild<UILabel>("CoinBind_Label");

        m_itemGrid = this.FindViewChild<UIGrid>("ItemRoot");
        m_itemBgGrid = this.FindViewChild<UIGrid>("ItemBgRoot");

        m_itemRoot = FindViewChild("ItemRoot");
        m_itemBgRoot = FindViewChild("ItemBgRoot");

        m_btn_equipped = this.FindViewChild<UIEventTrigger>("EquippedButton");
        m_btn_baggage = this.FindViewChild<UIEventTrigger>("PackageButton");
        m_btn_help = this.FindViewChild<UIEventTrigger>("HelpButton");

        m_equipped_bg = this.FindViewChild<UISprite>("EquippedButton");
        m_baggage_bg = this.FindViewChild<UISprite>("PackageButton");



        m_pagePanel = this.FindViewChild<PagePanel>("EquipItems");
    }

    protected virtual void InitButtonEvent()
    {
        m_btn_baggage.onClick.Add(new EventDelegate(OnBaggageButtonClick));
        m_btn_baggage.onPress.Add(new EventDelegate(OnButtonPress));

        m_btn_equipped.onClick.Add(new EventDelegate(OnEquippedButtonClick));
        m_btn_equipped.onPress.Add(new EventDelegate(OnButtonPress));

        m_btn_help.onPress.Add(new EventDelegate(OnHelpButtonPress));
        m_btn_help.onRelease.Add(new EventDelegate(OnHelpButtonRelease));

    }

    protected virtual void InitStatic()
    {
        m_itemBgGrid.Reposition();
    }

    protected void SetPlayerProperty(long gameMoney, long bGameMoney, int coin, int bCoin)
    {
        //赋值，显示游戏豆和代金券
        m_lbl_gameMoney.text = gameMoney == 0 ? "0" : gameMoney.ToString("#,###");
        m_lbl_bGameMoney.text = bGameMoney == 0 ? "0" : bGameMoney.ToString("#,###");
        m_lbl_coin.text = coin == 0 ? "0" : coin.ToString("#,###");
        m_lbl_bCoin.text = bCoin == 0 ? "0" : bCoin.ToString("#,###");
    }

    protected void TraversePlayerEquip()
    {
        m_equippedEquips.Clear();
        m_baggageEquips.Clear();
        //遍历判断该装备是否可打造
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (InterItem item in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                // A negative position marks an equipped item and positions 0 to 74 the bag; items
                // outside these ranges are skipped.
                if (item.mPosition < 0 && IsForgable(item))
                {
                    m_equippedEquips.Add(item);
                }
                else if (item.mPosition >= 0 && item.mPosition < 75 && IsForgable(item))
                {
                    m_baggageEquips.Add(item);
                }
            }
        }
        // Ascending by mTypeID, so items of one type end up next to each other.
        m_equippedEquips.Sort((InterItem a, InterItem b) =>{ return a.mTypeID - b.mTypeID; });
        m_baggageEquips.Sort((InterItem a, InterItem b) => { return a.mTypeID - b.mTypeID; });
    }

    /// <summary>
    /// Subclasses override this to narrow which items appear; by default it is any equipment type.
    /// </summary>
    protected virtual bool IsForgable(InterItem item)
    {
        return InterItemDef.IsEquipment(item.mTypeID);
    }

    /// <summary>
    /// 依据装备来 初始化界面
    /// </summary>
    protected void SetItems(List<InterItem> list)
    {
        // A null list changes nothing and leaves the previous items showing.
        if (list != null)
        {
            m_showingEquips.Clear();

            //ui补充
            int addCount = list.Count - m_uiEquips.Count;
            //createUI
            for (int i = 0; i < addCount; i++)
            {
                GameObject go = GameObject.Instantiate(m_prefab_item) as GameObject;
                go.transform.SetParent(m_itemRoot);
                go.transform.localScale = Vector3.one;
                ForgeItem item = go.GetComponent<ForgeItem>();
                m_uiEquips.Add(item);
            }

            m_itemGrid.Reposition();
            //UI影藏
            for (int i = 0; i < m_uiEquips.Count; i++)
            {
                if (i < list.Count)
                {
                    if (!m_uiEquips[i].gameObject.activeSelf) m_uiEquips[i].gameObject.SetActive(true);
                    m_showingEquips.Add(list[i]);
                    m_uiEquips[i].SetItem(list[i], false, null);
                    // Every shown view reports clicks to OnItemClick.
                    m_uiEquips[i].SetAction(OnItemClick);
                }
                else
                {
                    if (m_uiEquips[i].gameObject.activeSelf) m_uiEquips[i].gameObject.SetActive(false);
                }
            }
        }
    }
	
    /// <summary>
    /// 设置空白装备图标 仪容页的图片需要调整相互位置
    /// </summary>
    /// <param name="num"></param>
    protected void SetEmpty(int num)
    {
        // The same grow-then-hide pooling as SetItems, applied to the empty slot backgrounds.
        int addCount = num - m_emptyItems.Count;
        for (int i = 0; i < addCount; i++)
        {
            GameObject go = GameObject.Instantiate(m_prefab_itemBg) as GameObject;
            go.transform.SetParent(m_itemBgRoot);
            go.transform.localScale = Vector3.one;
            m_emptyItems.Add(go);
        }

        m_itemBgGrid.Reposition();
        for (int i = 0; i < m_emptyItems.Count; i++)
        {
            if (i < num)
            {
                if (!m_emptyItems[i].gameObject.activeSelf) m_emptyItems[i].gameObject.SetActive(true);
            }
            else
            {
                if (m_emptyItems[i].gameObject.activeSelf) m_emptyItems[i].gameObject.SetActive(false);
            }
        }
    }



    protected Transform FindViewChild(string child)
    {
        return FindViewChild(child, base.transform);
    }

    protected T FindViewChild<T>(string child) where T : MonoBehaviour
    {
        Transform transform = FindViewChild(child, base.transform);
        if (transform != null)
        {
            return transform.GetComponent<T>();
        }
        return null;
    }

    /// <summary>
    /// Depth-first search: each child is tested by name and then searched below before its next
    /// sibling, so the first match in that order wins, or null if none.
    /// </summary>
    private Transform FindViewChild(string child, Transform parent)
    {
        int num = parent.childCount;
        for (int i = 0; i < num; i++)
        {
            if (parent.GetChild(i).name.CompareTo(child) == 0)
            {
                return parent.GetChild(i);
            }
            Transform transform = this.FindViewChild(child, parent.GetChild(i));
            if (transform != null)
            {
                return transform;
            }
        }

        return null;
    }

    private void OnHelpButtonPress()
    {
        OnButtonPress();
        m_btn_help.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
        // Help stays open while the button is held; release restores the colour and closes it.
        PubHelp.Instance.ShowHelp(m_helpTitle, m_helpText, 99, "Default", 792, 412, 1);
    }

    private void OnHelpButtonRelease()
    {
        m_btn_help.GetComponent<UISprite>().color = Color.white;
        PubHelp.Instance.Close();
    }

    protected void OnBaggageButtonClick()
    {
        // Clicking the tab that is already open does nothing.
        if (m_currentPage != 1)
        {
            m_currentPage = 1;
            m_baggage_bg.spriteName = "button_1";
            m_equipped_bg.spriteName = "button_3";
            // RefreshList fills the items for the new tab, then the empty slots and page count
            // follow and the pager returns to page one.
            RefreshList();
            SetEmpty(BaggageCount);
            m_pagePanel.SetPageCount(BaggageCount / EachPageCount);
            m_pagePanel.ResetToFirst();
        }
    }

    protected void OnEquippedButtonClick()
    {
        if (m_currentPage != 0)
        {
            m_currentPage = 0;
            m_baggage_bg.spriteName = "button_3";
            m_equipped_bg.spriteName = "button_1";
            RefreshList();
            SetEmpty(EquippedCount);
            m_pagePanel.SetPageCount(EquippedCount / EachPageCount);
            m_pagePanel.ResetToFirst();
        }
    }

    protected void OnButtonPress()
    {
        Global.OpenCloseSound();
    }

    protected virtual void OnItemClick(InterItem item)
    {
        SelectSignPosition(item);
    }

    /// <summary>
    /// 打造相关通信
    /// </summary>
    /// <param name="param"></param>
    protected void CommonLuaMsg(object param)
    {
        // Expects a dictionary with keys "windowid", "talkid" and "msg"; other shapes throw on the
        // casts.
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        Stream stream = (System.IO.Stream)dict["msg"];

        if (windowid == WINDOWID)
        {
            MsgReceive(talkid, stream);
        }
    }

    /// <summary>
    /// Left empty here; subclasses handle this window's talk ids.
    /// </summary>
    protected virtual void MsgReceive(int talkid, Stream param)
    {

    }

    protected virtual void Process_GameMoneyChange(object param)
    {
        //更新玩家游戏豆，代金券等数值
        SetPlayerProperty(Global.mInterClient.mMainCharacter.mGameMoney, Global.mInterClient.mMainCharacter.mGameMoneyBind, Global.mInterClient.mMainCharacter.mVCoin, Global.mInterClient.mMainCharacter.mVCoinBind);
    }
    /// <summary>
    /// 选中框位置
    /// </summary>
    /// <param name="item"></param>
    protected void SelectSignPosition(InterItem item)
    {
        if (item != null)
        {
            //获取item在显示布局中的位置 
            int showIndex = -1;
            //在第几页
            if (m_showingEquips.Contains(item))
            {
                showIndex = m_showingEquips.IndexOf(item);
                //显示
                if (m_uiEquips.Count > showIndex)
                {
                    m_SelectSign.localPosition = m_uiEquips[showIndex].transform.localPosition;
                    return;
                }
            }
        }
        // A null item, or one not shown now, hides the sign.
        m_SelectSign.localPosition = OutOfView;

    }

    protected void PlaySuccessFx()
    {
        UIMsgReceive.instance.PlaySucceedEffect(fxPosition);
    }

    protected void PlayFailFx()
    {
        UIMsgReceive.instance.PlayFailedEffect(fxPosition);
    }

    protected virtual void RefreshList()
    {

    }

    /// <summary>
    /// Maps property ids "1" through "7" to display names; any other id is returned unchanged.
    /// </summary>
    public static string GetPropertyName(string id)
    {
        switch (id)
        {
            case "1":
                return "物理防御";
            case "2":
                return "魔法防御";
            case "3":
                return "物理攻击";
            case "4":
                return "魔法攻击";
            case "5":
                return "道术攻击";
            case "6":
                return "暴击抗性"; 
            case "7":
                return "暴击免伤";
            default:
                return id;
        }
    }

    public static void Cus_Strengthen(InterItem item)
    {
        // Opens "afmenu" on the matching tab for this item only when the named function is active.
        if (Global.CheckFunActive("锻造", true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("强化", null, item));
        }
    }

    public static void Cus_Spirit(InterItem item)
    {
        if (Global.CheckFunActive("锻造", true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("精炼", null, item));
        }
    }

    public static void Cus_Pray(InterItem item)
    {
        if (Global.CheckFunActive("洗炼", true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("洗炼", null, item));
        }

    }
}
