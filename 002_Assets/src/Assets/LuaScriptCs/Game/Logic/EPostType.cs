/// <summary>
/// The guild titles (mGuildTitle): an applicant, a member, the vice president, the president.
/// </summary>
public class EPostType
{
    public const int Apply = 101;
    public const int Guildsman = 102;
    public const int Vice = 200;
    public const int MajordomoPresident = 1000;
}
