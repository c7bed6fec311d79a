/// <summary>
/// The Loader's queues (categories), most urgent first.
/// </summary>
public enum WWW_Priority
{
    MapItem = 2,
}
