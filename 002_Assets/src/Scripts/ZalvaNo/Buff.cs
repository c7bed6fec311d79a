/// <summary>
/// Whether an effect puts a buff on or takes it off.
/// </summary>
public class Buff
{
    public const int BUFF_OF = 0;
    public const int BUFF_ON = 1;
}
