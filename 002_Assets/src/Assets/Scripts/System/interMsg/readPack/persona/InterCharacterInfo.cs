/*
 * Names the job and gender values as enums whose members take the Global constants, so casting
 * between an enum and those ints keeps the value.
 */
namespace InterMsg
{
    /// <summary>A character's job and gender values (Global.JOB_*, Global.GENDER_*).</summary>
    public class InterCharacterInfo
    {
        public enum CHARACTER_JOB
        {
            WARRIOR = Global.JOB_WARRIOR,
            WIZARD = Global.JOB_MAGICOR,
            SAOR = Global.JOB_TAOIST,
        }

        public enum CHARACTER_GENDERS
        {
            MALE = Global.GENDER_MALE,
            FEMALE = Global.GENDER_FEMALE,
        }
    }
}
