/// <summary>
/// Holds one mail's index, title, body, state, time, type, event, sender and remaining days as
/// plain get/set properties with no validation, so any value, including null strings, is stored as
/// given. The string fields start as empty strings rather than null. CompareTo orders by Time in
/// descending order, so sorting a list puts the largest Time first. ToString returns only the
/// title, which is what a default string conversion or debugger view shows.
/// </summary>
public class EmailData : System.IComparable
{
    
    private int _index;
    
    private string _title = string.Empty;
    
    private string _content = string.Empty;
    
    private int _state;
    
    private int _time;
    
    private int _type;
    
    private string _event = string.Empty;
    
    private string _sender = string.Empty;
    
    private int _leftDay;
    
    public EmailData()
    {
    }
    
    public int Index
    {
        get
        {
            return this._index;
        }
        set
        {
            this._index = value;
        }
    }
    
    public string Title
    {
        get
        {
            return this._title;
        }
        set
        {
            this._title = value;
        }
    }
    
    public string Content
    {
        get
        {
            return this._content;
        }
        set
        {
            this._content = value;
        }
    }
    
    public int State
    {
        get
        {
            return this._state;
        }
        set
        {
            this._state = value;
        }
    }
    
    public int Time
    {
        get
        {
            return this._time;
        }
        set
        {
            this._time = value;
        }
    }
    
    public int Type
    {
        get
        {
            return this._type;
        }
        set
        {
            this._type = value;
        }
    }
    
    public string Event
    {
        get
        {
            return this._event;
        }
        set
        {
            this._event = value;
        }
    }
    
    public string Sender
    {
        get
        {
            return this._sender;
        }
        set
        {
            this._sender = value;
        }
    }
    
    public int LeftDay
    {
        get
        {
            return this._leftDay;
        }
        set
        {
            this._leftDay = value;
        }
    }
    
    /// <summary>
    /// Compares right's Time with this Time, which reverses the usual order. Example: this.Time 5
    /// and right.Time 9 give 9.CompareTo(5) = 1, so this mail sorts after right. Any argument that
    /// is not an EmailData, null included, throws ArgumentException.
    /// </summary>
    public int CompareTo(object right)
    {
        if (!(right is EmailData))
        {
            throw new System.ArgumentException("参数必须为EmailData类型");
        }
        return ((EmailData)right).Time.CompareTo(this.Time);
    }
    
    public override string ToString()
    {
        return this._title;
    }
}
