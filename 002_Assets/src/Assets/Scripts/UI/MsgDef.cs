/// <summary>
/// The chat's own events.
/// </summary>
public class MsgDef
{
    /// <summary>
    /// Must not clash with other event ids, such as QueueMessage's 20069.
    /// </summary>
    public const int MDEF_APPENDINPUTTOCHATTEXT = 20016;
    public const int MDEF_VOICE_PLAY_STOP = 20017;
}
