/// <summary>The first-charge gift's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum OPERATION_ACTION
{
    GIFT = 18104,
}
