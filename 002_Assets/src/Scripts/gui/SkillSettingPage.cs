/*
 * Runs the eight-slot shortcut wheel page inside the settings panel. The panel parses the saved
 * wheel string into slot data and passes it through Init, which caches each slot's id and type in
 * saveID and saveType and refreshes only the buttons that changed. A click on a slot either picks
 * up that slot's content or places the panel's current selection there. Changes are sent through
 * Global.uiMsgReceive.Rotary, and then the panel is asked to re-read the wheel. haveSetPos
 * remembers the slot lit as already holding the selected id, and lastPosition the slot a selection
 * was picked up from; both go back to their reset values when an action finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;


//轮盘页面
public class SkillSettingPage : MonoBehaviour
{

    public Shader skillIconShader;      //皮肤用的shader
    public Texture2D maskTex;		    //皮肤用的mask

    private bool isSliding;
    private Vector2 startPos2;

    public List<SkillSettingButton> buttons = new List<SkillSettingButton>();

    private SkillSettingPanel panel;
    public static int nowPage = 1;  //这个static不要修改，一旦修改会被引擎的脚本热更新搞死的
    /// <summary>
    /// Cached id and type for each wheel slot, indexed 0 to 7 like the buttons list. An id above 0
    /// marks an occupied slot, and -1 is written when a slot is blanked after a move.
    /// </summary>
    private int[] saveID = new int[8];
    private int[] saveType = new int[8];
    /// <summary>
    /// Index of the slot that SetButtonLight found holding the selected id; -10 means none, and its
    /// string form "-10" never equals a slot direction in OnIconClick.
    /// </summary>
    private int haveSetPos = -10;
    /// <summary>
    /// Slot the current selection was picked up from, or -1 when the selection came from the skill
    /// or item lists. It decides whether placing into an occupied slot moves that slot's old
    /// content there.
    /// </summary>
    private int lastPosition = -1;
    /// <summary>
    /// Must run before any click handler, because panel stays null until then and OnIconClick
    /// returns at once while it is null.
    /// </summary>
    public void Init(List<SkillSettingIconData> dataList, SkillSettingPanel panel)
    {
        this.panel = panel;
        //刷新9宫格
        ClearAndSet(dataList);
    }
    public void OnSlider()
    {
    }
    /// <summary>
    /// Slot 0's button, which the panel's guide step points at.
    /// </summary>
    public Transform GetGuideTransform()
    {
        return buttons[0].transform;
    }
    /// <summary>
    /// Only the first four buttons are hit-tested, in order, and the first within 0.1 units wins.
    /// Button 0 is sent as "left", which GetPosition maps to its default 0, so the skill lands in
    /// slot 0.
    /// </summary>
    public void TrySetSkill(Vector3 position, int selectSkillID)
    {
        if (CheckEnter(buttons[0].transform, position))
        {
            OnSetSkill("left", selectSkillID);
        }
        else if (CheckEnter(buttons[1].transform, position))
        {
            OnSetSkill("1", selectSkillID);
        }
        else if (CheckEnter(buttons[2].transform, position))
        {
            OnSetSkill("2", selectSkillID);
        }
        else if (CheckEnter(buttons[3].transform, position))
        {
            OnSetSkill("3", selectSkillID);
        }
    }
    /// <summary>
    /// dataList must hold no more entries than saveID and buttons (eight). A slot whose id equals
    /// the cached one is left as it is, and that includes id 0 against the zeroed arrays on the
    /// first call; the type is only refreshed together with an id change.
    /// </summary>
    private void ClearAndSet(List<SkillSettingIconData> dataList)
    {
        for (int i = 0; i < dataList.Count; i++)
        {
            if (dataList[i].id != saveID[i])
            {
                //对应设置的技能与数据不同，需要更新
                saveID[i] = dataList[i].id;
                saveType[i] = dataList[i].type;
                buttons[i].InitData(dataList[i]);
            }
        }
    }
    /// <summary>
    /// Writes the skill into the slot as a skill (third argument 1, no item position), then reloads
    /// the wheel data through the panel.
    /// </summary>
    private void OnSetSkill(string direction, int selectSkillID)
    {
        int position = GetPosition(direction);
        Global.uiMsgReceive.Rotary.SetKuaijiejian(selectSkillID, position, 1, -1);

        if (panel != null)
        {
            panel.RefreshPageData();
        }
    }
    /// <summary>
    /// Maps "0" to "7" to slot indexes; any other string, such as "left", gives 0.
    /// </summary>
    private int GetPosition(string direction)
    {
        int position = 0;
        switch (direction)
        {
            case "0":
                position = 0;
                break;
            case "1":
                position = 1;
                break;
            case "2":
                position = 2;
                break;
            case "3":
                position = 3;
                break;
            case "4":
                position = 4;
                break;
            case "5":
                position = 5;
                break;
            case "6":
                position = 6;
                break;
            case "7":
                position = 7;
                break;
        }
        return position;
    }

    public void SetSliderTipActive()
    {
    }

    /// <summary>
    /// Compares only the x and y of the world positions. For example, an offset of 0.06 by 0.08
    /// gives a distance of exactly 0.1, which is not below the threshold, so it counts as a miss.
    /// </summary>
    private bool CheckEnter(Transform me,Vector3 position)
    {
        float x1 = Mathf.Abs(me.position.x - position.x);
        x1 *= x1;
        float y1 = Mathf.Abs(me.position.y - position.y);
        y1 *= y1;
        float z1 = Mathf.Sqrt((x1 + y1));


        if (z1 < 0.1f)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Keeps isSliding true for 0.3 seconds, then clears it.
    /// </summary>
    IEnumerator DelayToResetSliding()
    {
        isSliding = true;
        yield return new WaitForSeconds(0.3f);
        isSliding = false;

    }

    //功能和双击 技能消除时相类似
    public void OnIconClick(string direction)
    {
        string tempString = haveSetPos.ToString();

        if (panel == null)
        {
            Debug.Log("panel is null in OnIconClick");
            return;
        }
        SkillSettingPanel.SetQuickItemParam itemSelected = panel.GetQuickItemParam();
        
        if (itemSelected != null)
        {
            // Clicking the slot already lit as holding the selected id changes nothing.
            if (direction == tempString && saveID[GetPosition(direction)] == itemSelected.itemID)
            {
                return;
            }
            if (saveID[GetPosition(direction)] > 0 && lastPosition >= 0)    //如果点击的位置已经设置选择消除这项
            {
                // Moves the target slot's old content into lastPosition. Items send 0 and their
                // bag position, and skills send 1 and -1, just as for a placement. haveSetPos is
                // then dropped so that the source slot is not blanked below.
                if (saveType[GetPosition(direction)] == (int)ShortCutBar.ShortCutType.ITEM)
                {
                    Global.uiMsgReceive.Rotary.SetKuaijiejian(saveID[GetPosition(direction)], lastPosition, 0, itemSelected.position);
                }
                else if (saveType[GetPosition(direction)] == (int)ShortCutBar.ShortCutType.SKILL)
                {
                    Global.uiMsgReceive.Rotary.SetKuaijiejian(saveID[GetPosition(direction)], lastPosition, 1, -1);
                }
                
                haveSetPos = -10;
            }
            
            // Places the selection into the clicked slot with the same item and skill argument
            // pattern.
            if (itemSelected.type == (int)ShortCutBar.ShortCutType.ITEM)
            {
                Global.uiMsgReceive.Rotary.SetKuaijiejian(itemSelected.itemID, GetPosition(direction), 0, itemSelected.position);
            }
            else if (itemSelected.type == (int)ShortCutBar.ShortCutType.SKILL)
            {
                Global.uiMsgReceive.Rotary.SetKuaijiejian(itemSelected.itemID, GetPosition(direction), 1, -1);
            }
            
            //点击其他位置清除为其他位置设置的技能光效
            if (haveSetPos >= 0)
            {
                // If the slot lit as holding the selection still holds that id, it is blanked on
                // its button and on the wheel, and its cached id is set to -1.
                if (saveID[haveSetPos] == itemSelected.itemID)
                {
                    SkillSettingIconData temp;
                    temp = new SkillSettingIconData();
                    temp.id = 0;
                    temp.type = 0;
                    temp.iconid = 0;
                    buttons[haveSetPos].InitData(temp);
                    Global.uiMsgReceive.Rotary.ClearButton(haveSetPos);
                    saveID[haveSetPos] = -1;
                    haveSetPos = -10;
                }
                
            }
            // Ends the action: all lights are reset, both panel selections are dropped, the wheel
            // data is re-read and lastPosition is cleared.
            SetButtonLight(false);
            panel.ClearQuickItemParam();
            panel.ClearSelectedItem();
            panel.RefreshPageData();
            lastPosition = -1;
        }

        // With nothing selected, clicking an occupied slot picks it up. The slot's content becomes
        // the panel's selection, and lastPosition records the source for a later move.
        if (itemSelected == null)
        {
            int selfButton = GetPosition(direction);

            if (saveID[selfButton] > 0)
            {
                SetButtonLight(true, saveID[selfButton]);
                SkillSettingPanel.SetQuickItemParam param = new SkillSettingPanel.SetQuickItemParam();
                param.itemID = saveID[selfButton];
                param.type = saveType[selfButton];
                
                panel.ClickItem(param);
                lastPosition = selfButton;
                panel.RefreshPageData();   
            }
            
        }
    }

    /// <summary>
    /// Blanks an occupied slot on the wheel and on its button and resets all selection state. An
    /// empty slot, with id 0 or -1, is ignored.
    /// </summary>
    public void DoubleClickMsg(string direction)
    {
        int pos = GetPosition(direction);
        if (saveID[pos] > 0)
        {
            Global.uiMsgReceive.Rotary.ClearButton(pos);
            SkillSettingIconData temp;
            temp = new SkillSettingIconData();
            temp.id = 0;
            temp.type = 0;
            temp.iconid = 0;
            buttons[pos].InitData(temp);
            haveSetPos = -10;
            lastPosition = -1;
            panel.ClearQuickItemParam();
            panel.RefreshPageData();
            SetButtonLight(false);
        }        
    }

    /// <summary>
    /// Called by the panel after a list click, so that the next slot click places the selection
    /// instead of moving slot contents.
    /// </summary>
    public void InitData()
    {
        lastPosition = -1;
    }

    /// <summary>
    /// Slots holding ID get their light set to !active and all others to active. haveSetPos ends on
    /// the last matching slot and stays unchanged if none match. Example: saveID {5,0,...} with ID
    /// 5 and active true turns slot 0's light off and the others on, and sets haveSetPos to 0.
    /// </summary>
    public void SetButtonLight(bool active,int ID)
    {
        for (int i = 0; i < saveID.Length; i++)
        {
            if (saveID[i] == ID)
            {
                buttons[i].beSeletLight.SetActive(!active);
                haveSetPos = i;
            }
            else
            {
                buttons[i].beSeletLight.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Sets every slot's light to active, touching only those not already in that state; buttons
    /// must have at least eight entries.
    /// </summary>
    public void SetButtonLight(bool active)
    {
        for (int i = 0; i < saveID.Length; i++)
        {
            if (buttons[i].beSeletLight.activeSelf == !active)
            {
                buttons[i].beSeletLight.SetActive(active);
            }
        }
    }

    /// <summary>
    /// Releases the mask texture through the global resource helper when the page is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        Global.RemoveTexResoure(maskTex, true);
    }
}
