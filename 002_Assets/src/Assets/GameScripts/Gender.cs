/// <summary>
/// The genders as the server numbers them.
/// </summary>
public class Gender
{
    public const int GENDER_MALE = Global.GENDER_MALE;
    public const int GENDER_FEMALE = Global.GENDER_FEMALE;
}
