/*
 * Shows two tooltips over a shared mask. The gem tip uses item and gem definitions to list
 * current, next and top-level stats with an exp bar, and the resonance tip lists the current and
 * next resonance tier for a total gem level. ShowGemTip passes the exp to EquipUtil.GetDesp, which
 * calls GetDespCallback with the item definition and that exp as param. Clicking the mask calls
 * Close, which hides the mask and both tips.
 */
using System.Text;
using ZalvaNo;
using UnityEngine;

public class GemUITipsPanel : MonoBehaviour
{
    public UIEventTrigger m_mask;
    public GameObject m_resonanceTip; // 共鸣tip
    public UILabel m_resonanceTipTitle; // 共鸣tip 标题
    public UILabel m_resonanceTipText0; // 共鸣tip 文字
    public UILabel m_resonanceTipText1; // 共鸣tip 文字
    public GameObject m_resonanceMaxTip; // 共鸣tip 满阶
    public GameObject m_gemTip; // 宝石tip
    public UITexture m_gemTip_Icon; // 宝石图标
    public UISprite m_gemTip_Quality; // 宝石质量
    public GameObject m_gemTip_IconLoading; // 宝石图标加载中效果
    public UILabel m_gemTip_Name; // 宝石名称
    public UILabel m_gemTip_Type; // 宝石类型
    public UILabel m_gemTip_Level; // 宝石需求等级
    public UILabel m_gemTip_Desc; // 宝石属性描述 加当前 下级 满级
    public UIProgressBar m_gemTip_Exp; // 宝石经验
    public UILabel m_gemTip_ExpText; // 宝石经验文字

    void Awake()
    {
        m_mask.onClick.Add(new EventDelegate(Close));
        m_mask.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    public void ShowGemTip(int typeId, int curExp)
    {
        // The exp is passed as a boxed float, and GetDespCallback casts param back to float, so
        // the two types must match.
        EquipUtil.GetDesp(typeId, GetDespCallback, (float) curExp);
    }

    private void GetDespCallback(InterMsg.InterItemDef itemDef, object param)
    {
        InterMsg.InterGemDef gem = InterMsg.InterGemDef.GetData(itemDef.mTypeID);
        // The tip opens only when the type id also has a gem definition.
        if (gem != null)
        {
            m_mask.gameObject.SetActive(true);
            m_gemTip.gameObject.SetActive(true);
            SetIcon(itemDef.mIconID.tran());
            m_gemTip_Name.text = Global.GetNameColor(itemDef.mQuality) + itemDef.mName;
            m_gemTip_Quality.spriteName = "eq" + itemDef.mQuality;
            m_gemTip_Type.text = ItemUtil.GetItemTypeName(itemDef.mItemType);
            // A requirement of 0 or less shows no level limit; otherwise the text is green when
            // the character's level meets it and red when it does not.
            if (itemDef.mNeedParam > 0)
            {
                string color = Global.mInterClient.mMainCharacter.mLevel >= itemDef.mNeedParam ? "[00ff00]" : "[ff0000]";
                m_gemTip_Level.text = string.Format("{0}{1}级[-]",
                    color, itemDef.mNeedParam);
            }
            else
            {
                m_gemTip_Level.text = "[00ff00]不限[-]";
            }

            InterMsg.InterGemDef next;
            InterMsg.InterGemDef max;
            GetNextAndMax(gem, out next, out max);
            SetDesc(gem, next, max);
            // The bar is divided by the next level's exp, or by the gem's own exp when it has no
            // next level. For example, exp 50 with next.exp 200 gives 0.25 and "50/200".
            float maxExp = next == null ? gem.exp : next.exp;
            m_gemTip_Exp.value = (float) param/maxExp;
            m_gemTip_ExpText.text = string.Format("{0}/{1}", param, maxExp);
        }
    }

    private void GetNextAndMax(InterMsg.InterGemDef gem, out InterMsg.InterGemDef next, out InterMsg.InterGemDef max)
    {
        // Follows next_id links until GetData returns null; max ends as the last definition
        // reached, and both stay null for a gem with no next level.
        next = InterMsg.InterGemDef.GetData(gem.next_id);
        max = null;
        InterMsg.InterGemDef temp = InterMsg.InterGemDef.GetData(gem.next_id);
        while (true)
        {
            if (temp != null)
            {
                max = temp;
                temp = InterMsg.InterGemDef.GetData(temp.next_id);
            }
            else
            {
                break;
            }
        }
    }

    private void SetDesc(InterMsg.InterGemDef cur, InterMsg.InterGemDef next, InterMsg.InterGemDef max)
    {
        m_gemTip_Desc.text = GetDesc(cur, next, max);
    }

    private string GetDesc(InterMsg.InterGemDef cur, InterMsg.InterGemDef next, InterMsg.InterGemDef max)
    {
        StringBuilder sb = new StringBuilder();
        EquipProperty curProperty = GetProperty(cur);
        EquipProperty nextProperty = GetProperty(next);
        EquipProperty maxProperty = GetProperty(max);

        // Each of current, next and top level gets a line only when both it and its property
        // exist, and the top-level line has no trailing newline.
        if (curProperty != null && cur != null)
        {
            sb.AppendFormat("[beb3a7]{0}([ffffff]当前[-])：[-][ff8400]{1}[-]\n", cur.name,
                curProperty.ToString(false));
        }
        if (nextProperty != null && next != null)
        {
            sb.AppendFormat("[beb3a7]{0}([00ff00]下级[-])：[-][ff8400]{1}[-]\n", next.name,
                nextProperty.ToString(false));
        }
        if (maxProperty != null && max != null)
        {
            sb.AppendFormat("[beb3a7]{0}([ffd800]满级[-])：[-][ff8400]{1}[-]", max.name,
                maxProperty.ToString(false));
        }
        return sb.ToString();
    }

    private EquipProperty GetProperty(InterMsg.InterGemDef gem)
    {
        // The first category with a nonzero value wins, in the order attack, HP, physical defence,
        // magic defence, so a gem with several shows only the first.
        if (gem != null)
        {
            if (gem.attmin > 0 || gem.attmax > 0)
            {
                return new EquipProperty("攻击", gem.attmin, gem.attmax, false);
            }
            if (gem.hp > 0)
            {
                return new EquipProperty("生命上限", gem.hp, true);
            }
            if (gem.acmin > 0 || gem.acmax > 0)
            {
                return new EquipProperty("物理防御", gem.acmin, gem.acmax, false);
            }
            if (gem.macmin > 0 || gem.macmax > 0)
            {
                return new EquipProperty("魔法防御", gem.macmin, gem.macmax, false);
            }
        }
        return null;
    }

    private void SetIcon(string iconId)
    {
        string iconData = string.Format("data/i/{0}.png", iconId);
        // The icon loads asynchronously, and the loading indicator is hidden once the texture is
        // set.
        Global.netload.LoadData(iconData, (result, p) =>
        {
            byte[] data = (byte[]) result;
            Texture2D texture = Global.byte2texture(data);
            m_gemTip_Icon.mainTexture = texture;
            m_gemTip_IconLoading.gameObject.SetActive(false);
        }, null,false);
    }

    /// <summary>
    /// All values are zero; {0} is filled with the job's attack label in SetSuitText.
    /// </summary>
    private string ZeroSuitText =
        "[ff8400]当前共鸣阶数：[-]0\n" +
        "[ff8400]激活条件：[-]魂石总等级达到0级\n" +
        "[ff8400]属性加成[-]\n" +
        "[beb3a7]{0}：[-]0-0\n" +
        "[beb3a7]物理防御：[-]0-0\n" +
        "[beb3a7]魔法防御：[-]0-0\n" +
        "[beb3a7]生\u3000\u3000命：[-]0";

    public void ShowResonanceTip(int level)
    {
        m_mask.gameObject.SetActive(true);
        m_resonanceTipTitle.text = string.Format("魂石总等级：{0}级", level);
        SetSuitText(level);
        m_resonanceTip.gameObject.SetActive(true);
    }

    private void SetSuitText(int gemLevel)
    {
        GemSystem.SuitInfo cur;
        GemSystem.SuitInfo next;
        // Outputs the current and next tier for the job and level; either can be null.
        GemSystem.GetSuitInfo(Global.mInterClient.mMainCharacter.mJob, gemLevel, out cur, out next);
        if (cur != null)
        {
            m_resonanceTipText0.text = GetSuitText(cur, true);
        }
        else
        {
            // 生成空的
            string job = string.Empty;
            // A job outside these three types gets an empty label.
            switch (Global.mInterClient.mMainCharacter.mJob)
            {
                case (int) AllEnum.JobType.SoldierBase:
                    job = "物理攻击";
                    break;
                case (int) AllEnum.JobType.MaigcBase:
                    job = "魔法攻击";
                    break;
                case (int) AllEnum.JobType.ArcherBase:
                    job = "道术攻击";
                    break;
            }
            m_resonanceTipText0.text = string.Format(ZeroSuitText, job);
        }
        // Without a next tier, the top-tier marker is shown and the second text is cleared.
        if (next != null)
        {
            m_resonanceTipText1.text = GetSuitText(next, false);
            m_resonanceMaxTip.SetActive(false);
        }
        else
        {
            m_resonanceMaxTip.SetActive(true);
            m_resonanceTipText1.text = string.Empty;
        }
    }

    private string GetSuitText(GemSystem.SuitInfo suit, bool isCur)
    {
        StringBuilder text = new StringBuilder();
        text.AppendFormat("[ff8400]{0}共鸣阶数：[-]{1}\n", isCur ? "当前" : "下级", suit.level);
        // The current tier shows its requirement in white and the next tier in red; property
        // values are white for the current tier and green for the next.
        text.AppendFormat("[ff8400]激活条件：[-]{0}魂石总等级达到{1}级\n", isCur ? "[ffffff]" : "[ff0000]", suit.requireGemLevel);
        text.Append("[ff8400]属性加成[-]\n");
        for (int i = 0, count = suit.props.Count; i < count; i++)
        {
            text.AppendLine(suit.props[i].ToString("beb3a7", isCur ? "ffffff" : "00ff00", true));
        }
        return text.ToString();
    }

    public void Close()
    {
        m_mask.gameObject.SetActive(false);
        m_gemTip.gameObject.SetActive(false);
        m_resonanceTip.gameObject.SetActive(false);
    }
}
