namespace Achieve
{
	/// <summary>
	/// The window id of the "Achieve_Syetem" lua system's replies.
	/// </summary>
	public enum WND_ID_LIST
	{
		WND_ID_ACHIEVE = 10028,
	}
}
