/// <summary>
/// A close condition of a panel: when an open panel has a condition of the same type,
/// the two values are compared with compareType (">", ">=", "<", "<=", "==", "!=", "<>").
/// </summary>
public class AFUICondition
{
    public int conditionType;
    public int value;
    public string compareType;
}
