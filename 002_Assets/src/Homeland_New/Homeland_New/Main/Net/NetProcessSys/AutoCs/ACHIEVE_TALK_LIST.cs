namespace Achieve
{
	/// <summary>
	/// The "Achieve_Syetem" replies by talk id (the medal's replies are 4 to 7).
	/// </summary>
	public enum ACHIEVE_TALK_LIST
	{
		TALK_ACHIEVE_SUCCESS = 1,
	}
}
