/*
 * Displays one equipment position in the gem UI: its lock, icon tint, status label, total level,
 * red point and the icons of its hole gems. It also forwards NGUI click and press events to the
 * delegate lists set on it. Call SetKey before assigning State, because the inactive label is
 * built from key, and call SetLevel after State, because it reads State.
 */
using UnityEngine;
using System.Collections.Generic;

public class GemUIItemWidget : MonoBehaviour
{
    public enum StateType
    {
        Noequiped, //未装备
        Equiped, //已装备
        Inactive //未激活
    }

    public UISprite Icon;
    public UILabel Label;
    public UILabel Level;
    public GameObject Lock;
    public GameObject RedPoint;
    public Transform GemRoot;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onPress = new List<EventDelegate>();

    protected int key;
    protected string typeName = string.Empty;
    private bool m_notice = false;
    /// <summary>
    /// The field starts as Inactive, but the visuals change only when State is assigned.
    /// </summary>
    private StateType m_state = StateType.Inactive;
    public bool Active
    {
        get { return !(State == StateType.Inactive); }
    }
    public bool Equiped
    {
        get { return State == StateType.Equiped; }
    }
    public StateType State
    {
        get { return m_state; }
        // Lock, Icon and Label must be assigned. Any state other than equipped tints the icon
        // black. Inactive shows the position's type name behind an NGUI colour prefix, while
        // active but unequipped shows a red note instead.
        set {
            m_state = value;
            Lock.SetActive(!Active);
            Icon.enabled = Active;
            Icon.color = (Equiped) ? Color.white : Color.black;
            if (!Active)
            {
                Label.text = "[9A8C7D]" + EquipUtil.Pos2TypeName(key);
            }
            else
            {
                Label.text = (Equiped) ? string.Empty : "[FF0000]未生效";
            }
        }
    }
    public bool Notice
    {
        get { return m_notice; }
        set { m_notice = value; RedPoint.SetActive(m_notice); }
    }
    public void SetKey(int key)
    {
        this.key = key;
        typeName = EquipUtil.Pos2TypeName(key);
    }
    public void SetLevel(int level)
    {
        if (level > 0 && State == StateType.Equiped)
        {
            Level.text = level.ToString();
        }
        else
        {
            Level.text = string.Empty;
        }
    }
    public void SetGems(List<int> ids)
    {
        int emptyCount = 0;//0是空的数量
        for (int i = 0, count = ids.Count; i < count; ++i)
        {
            int id = ids[i];
            if (id == 0)
            {
                emptyCount++;
                // Zero ids clear textures from the end: the n-th zero clears child count - n.
                // Non-zero ids use i - emptyCount as read when GetDesp's callback runs. Example:
                // for ids [5,0,7,0], children 3 and then 2 are cleared.
                GemRoot.GetComponentsInChildren<UITexture>()[count - emptyCount].ClearTexture();
            }
            else
            {
                EquipUtil.GetDesp(id, (itemDef, param) =>
                {
                    SetIcon(ToolsID2String.tran(itemDef.mIconID), GemRoot.GetComponentsInChildren<UITexture>()[i - emptyCount]);
                });
            }
        }
    }

    private void SetIcon(string iconId, UITexture uitex)
    {
        if (uitex != null)
        {
            string path = "data/i/" + iconId + ".png";
            Global.netload.LoadData(path, (result, p) =>
            {
                byte[] S_C_icon_png = (byte[])result;
                Texture2D icon_tex = Global.byte2texture(S_C_icon_png);
                uitex.mainTexture = icon_tex;
            });
        }
    }

    private void OnClick()
    {
        EventDelegate.Execute(onClick);
    }

    private void OnPress(bool press)
    {
        // Runs only when the press goes down; release is ignored.
        if (press) { EventDelegate.Execute(onPress); }
    }
}
