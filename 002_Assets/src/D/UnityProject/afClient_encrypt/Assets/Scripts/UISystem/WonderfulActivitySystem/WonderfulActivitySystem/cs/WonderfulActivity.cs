using System.Collections.Generic;

/// <summary>The wonderful-activities panel: its left buttons are the activity kinds; a click marks the button
/// and asks the "WonderfulAct" system for that kind.</summary>
public class WonderfulActivity : CustomBehavior
{
    public List<BtnInfo> leftButtons = new List<BtnInfo>();
    public int curType;

    public void OnClickLeftBtn(BtnInfo btn, int typeId)
    {
        curType = typeId;
        foreach (BtnInfo b in leftButtons)
        {
            b.btnBG.spriteName = b == btn ? "button on" : "button off";
        }
        Global.SendLuaMsg("WonderfulAct", 101, typeId.ToString());
    }
}
