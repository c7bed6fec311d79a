/// <summary>
/// The ground's loading state: the map's data has arrived.
/// </summary>
public class InitDataFlag
{
    public const int eInitData_Data_Arive = 1;
}
