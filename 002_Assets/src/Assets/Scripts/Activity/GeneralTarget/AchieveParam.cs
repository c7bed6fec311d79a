/// <summary>A target of the general targets panel: its id, name and text, icon, progress, rewards (points and
/// gold), and its award state (0 not reached, 1 to take, 2 taken).</summary>
public class AchieveParam
{
    public int mID;
    public string mName = string.Empty;
    public string mAchieve = string.Empty;
    public int mIcon;
    public int mHaveNum;
    public int mNeed;
    public int mAwardPoint;
    public int mAwardGold;
    public int mAwardGet;
}
