/// <summary>
/// A line of the main screen's gain and loss feed: what it says and its kind, which gives its colour.
/// </summary>
public class MessageTip
{
    public enum MessageType { Get, Lose, KillGain, System }

    public MessageType mType = MessageType.Get;
    public string mMessage = string.Empty;

    public string mMessageWithColor
    {
        get
        {
            switch (mType)
            {
                case MessageType.Lose: return "[ff0000]" + mMessage + "[-]";
                case MessageType.KillGain: return "[fffa00]" + mMessage + "[-]";
                case MessageType.System: return "[ff8400]" + mMessage + "[-]";
                default: return "[00ff00]" + mMessage + "[-]";
            }
        }
    }
}
