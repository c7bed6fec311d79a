namespace Achieve
{
	/// <summary>
	/// The "Achieve_Syetem" requests (the medal's requests are 103 to 106).
	/// </summary>
	public enum En_C2S
	{
		C2S_GIVE_AWARD_SEND_MSGID = 101,
	}
}
