/// <summary>
/// Plain data record with public fields for one title entry; it has no behavior of its own.
/// </summary>
public class TitleDef
{
    public int id;

    public string name;

    public string getWay;

    public string descrption;

    public string time;

    public string picName;
}
