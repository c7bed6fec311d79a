/// <summary>The sky tower's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum UIWindowID
{
    TANGTIAN = 18109,
}
