/// <summary>
/// The seven-day panel's own numbers: its load steps, its buttons' parameters and its box.
/// </summary>
public class sevenday
{
    public enum SRLoadParam { sevenday_init, sevenday_getver, sevenday_getdate, sevenday_loadok, sevenday_boxupdata, sevenday_updatalockparam }
    public enum SR_BUTTON_PARAM { sevenday_topbutton_getver, sevenday_topbutton_getdate, sevenday_rbutton_getrewardstate }
    public enum BoxID { BoxID = 0 }
}
