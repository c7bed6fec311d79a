/// <summary>
/// What ResVersion.xml holds: the resource version and its notice.
/// </summary>
public class ManagerData
{
    public ResInfo info = new ResInfo();

    public class ResInfo
    {
        public string version;
        public string description;
    }
}
