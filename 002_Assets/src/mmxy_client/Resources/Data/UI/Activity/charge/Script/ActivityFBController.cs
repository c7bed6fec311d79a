/// <summary>The activity dungeons: the NPC whose list the panel shows (its talk 0 gives it), and the entry,
/// after which the list panel closes.</summary>
public class ActivityFBController
{
    public static readonly ActivityFBController Instance = new ActivityFBController();

    public int SrcID;

    public void OpenFB()
    {
        UIManager.GetInstance().Close("activityfbplane");
    }
}
