/// <summary>A recommended friend: name, job and level, as the server's list gives them.</summary>
public struct friendDetail
{
    public string name;
    public string job;
    public string level;
}
