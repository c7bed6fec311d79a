/// <summary>
/// The guild titles (mGuildTitle) below the president's 1000: the vice president (200), an elder (103),
/// a member, an applicant.
/// </summary>
public class EPostType
{
    public const int Apply = 101;
    public const int Guildsman = 102;
    public const int Vice = 103;
    public const int MajordomoPresident = 200;
}
