/// <summary>
/// The red-dot notices' statuses as NoticeSystem.SetStatus takes them: shown (a notice of its own kind) or taken away.
/// </summary>
public class Tools
{
    public class RedPointIdType
    {
        public const int Remove = 0;
        public const int OtherType = 1;
    }
}
