/// <summary>
/// A ghost's mount state: mounted from 1 on.
/// </summary>
public class MountOpt
{
    public const int UP_MOUNT = 1;
}
