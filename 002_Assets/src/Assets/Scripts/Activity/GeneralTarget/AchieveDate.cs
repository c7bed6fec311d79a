/// <summary>When a target was reached (the general targets panel may show it).</summary>
public class AchieveDate
{
    public string mDate = string.Empty;
}
