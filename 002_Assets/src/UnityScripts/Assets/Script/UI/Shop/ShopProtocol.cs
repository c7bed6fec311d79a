/// <summary>
/// The "Shop" lua system's message ids: requests sent with SendLuaMsg, replies by talk id.
/// </summary>
public enum ShopProtocol
{
	S2C_SEND_ITEM = 1,
	S2C_BUY_NUM = 2,
	C2S_NOTIFY_ITEM = 100,
	C2S_BUY_ITEM = 101,
}
