/// <summary>
/// The ground's loading state: the map's data has arrived and its loading closed (DisplayGround.CloseLoading).
/// </summary>
public class InitDataFlag
{
    public const int eInitData_Data_Arive = 2;
}
