/// <summary>
/// A login error notice: its kind (101 login failed, 106 server full, 107 and 108 network errors...) and text.
/// </summary>
public class UnusualTipParam
{
    public int Type;
    /// <summary>
    /// Starts empty, not null, so the text can be shown unchecked.
    /// </summary>
    public string Tips = string.Empty;
}
