/// <summary>
/// The confirm window (32879).
/// </summary>
public class STGGlobalCmd
{
    public const int CREATE_CONFIRM_WINDOW = 32879;
}
