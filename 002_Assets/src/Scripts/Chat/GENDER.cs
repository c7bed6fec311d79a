/// <summary>
/// The genders as the server numbers them.
/// </summary>
public class GENDER
{
    public const int _GENDER_MALE = Global.GENDER_MALE;
    public const int _GENDER_FEMALE = Global.GENDER_FEMALE;
}
