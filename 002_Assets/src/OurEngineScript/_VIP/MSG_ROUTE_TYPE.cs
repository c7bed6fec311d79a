/// <summary>Where the inner power's replies come: its lua window (numbered past the known ones) and talk.</summary>
public enum MSG_ROUTE_TYPE
{
    MSG_ROUTE_TALK = 1,
    MSG_ROUTE_WINDOW = 18112,
}
