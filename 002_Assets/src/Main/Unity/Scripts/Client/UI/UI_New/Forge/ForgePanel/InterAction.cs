/// <summary>
/// The money change under the number InterClient dispatches it with.
/// </summary>
public class InterAction
{
    public const int GameMoneyChange = Cmd_s2c.cBasicCurrencyChange;
}
