using UnityEngine;

/// <summary>The lua windows of the guild (window ids of the 16406 message): the guild system's 10013 (the hub hears
/// its invites and donations there), the red packets' numbered past the known ones.</summary>
public class SpecialWindows
{
    public const int WINGUILD = 10013;
    public const int WINGUILDREDPACKET = 18102;
}

/// <summary>The red packets' talk ids in their window.</summary>
public class GuildRedPacketDefine
{
    public const int MINFO = 1;
    public const int MANSWERLOG = 2;
    public const int MADDLOG = 3;
}

/// <summary>The create-guild panel; its answers go to the guild window: the name and the note typed, by the
/// create button (the window's CompleteCreat), or none, by the cancel button (CancelCreat).</summary>
public class CreatGuild : MonoBehaviour
{
    public GameObject mTarget;
    public UIInput mName;
    public UIInput mNote;

    public void init(GameObject target)
    {
        mTarget = target;
    }

    public void OnCreate()
    {
        mTarget.SendMessage("CompleteCreat", new System.Collections.Generic.List<string> { mName.value, mNote.value });
    }

    public void OnCancel()
    {
        mTarget.SendMessage("CancelCreat");
    }
}
