/// <summary>An item of the rebirth panel's list as the server's line gives it: name, picture, count, price.</summary>
public class PublicYU_ItemParam
{
    public string Name = string.Empty;
    public int PicID;
    public int Num;
    public int price;
}
