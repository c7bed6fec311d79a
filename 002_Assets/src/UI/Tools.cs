/// <summary>
/// The red-dot notices' ids: a notice of its own kind, or one to take away.
/// </summary>
public class Tools
{
    public enum RedPointIdType { OtherType = 0, Remove = 1 }
}
