/// <summary>
/// The chat channels.
/// </summary>
public class eChatType
{
    /// <summary>
    /// Plain int constants numbered 0 through 5, one for each channel.
    /// </summary>
    public const int tChannelNormal = 0;
    public const int tChannelWorld = 1;
    public const int tChannelGuild = 2;
    public const int tChannelTeam = 3;
    public const int tChannelPrivate = 4;
    public const int tChannelHorn = 5;
}
