using System.Collections.Generic;

/// <summary>A task of a special ring as the ring panel shows it: its order, name, text, level, rewards, bosses,
/// and its button's state.</summary>
public class RingTaskDetail
{
    public int taskIndex;
    public string taskName = string.Empty;
    public string taskDescripe = string.Empty;
    public int needLevel;
    public bool isOpen;
    public string buttonState = string.Empty;
    public List<TeJiePackageMsg.sAwardInfo> items = new List<TeJiePackageMsg.sAwardInfo>();
    public List<TeJiePackageMsg.sBossInfo> bossInfo = new List<TeJiePackageMsg.sBossInfo>();
}
