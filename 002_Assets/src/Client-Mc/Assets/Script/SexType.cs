/// <summary>
/// The genders as the server numbers them.
/// </summary>
public class SexType
{
    public const int Male = Global.GENDER_MALE;
    public const int Female = Global.GENDER_FEMALE;
}
