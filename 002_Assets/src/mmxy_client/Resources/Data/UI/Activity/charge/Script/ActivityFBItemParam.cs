/// <summary>
/// An activity dungeon's line: its NPC, texts, button and reward, and the times it was entered.
/// </summary>
public class ActivityFBItemParam
{
    public int srcid;
    public string itmeName = string.Empty;
    public string context = string.Empty;
    public string btn_text = string.Empty;
    public string btn_event = string.Empty;
    public int ItemID;
    public int ItemNum;
    public int totalTimes;
    public int useTimes;
}
