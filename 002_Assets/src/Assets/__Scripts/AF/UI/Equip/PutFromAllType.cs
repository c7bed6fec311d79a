/// <summary>
/// How the treasure depot is emptied: all of it.
/// </summary>
public class PutFromAllType
{
    public const int PUT_ALL = 1;
}
