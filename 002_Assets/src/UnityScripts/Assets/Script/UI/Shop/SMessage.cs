namespace Shop
{
	/// <summary>
	/// The "Shop" lua system's replies, by talk id.
	/// </summary>
	public class SMessage
	{
		public enum MessageID
		{
			MSG_S_C_SHOP_SEND_ITEM = ShopProtocol.S2C_SEND_ITEM,
		}
	}
}
