/// <summary>
/// The bag's size: its positions are 0 to 74.
/// </summary>
public enum BagType
{
    DEPOT_SIZE = 75,
}
