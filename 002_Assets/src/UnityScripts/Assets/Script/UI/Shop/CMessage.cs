namespace Shop
{
	/// <summary>
	/// The "Shop" lua system's requests.
	/// </summary>
	public class CMessage
	{
		public enum MessageID
		{
			MSG_C_S_SHOP_NOTIFY_ITEM = ShopProtocol.C2S_NOTIFY_ITEM,
		}
	}
}
