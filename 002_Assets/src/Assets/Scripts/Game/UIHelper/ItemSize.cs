/// <summary>The size of a menu button.</summary>
[System.Serializable]
public class ItemSize
{
    public int width;
    public int height;
}
