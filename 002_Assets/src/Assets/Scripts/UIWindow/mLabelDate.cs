/// <summary>A label of the rebirth kinds: its title and the key of the condition it shows.</summary>
public class mLabelDate
{
    public string Title = string.Empty;
    public string Key = string.Empty;
}
