/// <summary>
/// The Loader's queues (categories), most urgent first.
/// </summary>
public class WWW_Priority
{
    public const int MapItem = 2;
}
