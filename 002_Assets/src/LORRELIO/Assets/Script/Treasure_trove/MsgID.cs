namespace TreasureMsg
{
	/// <summary>
	/// The treasure dig's replies on window 10024, by talk id: a reply has the id of its request
	/// (100 the logs), 4 the score; the two log pushes follow them.
	/// </summary>
	public enum MsgID
	{
		MsgID_TreaseUpdateScore = 4,
		MsgID_GetLogInfo = 100,
		MsgID_SendSelfLog = 102,
		MsgID_SendServerLog = 103,
	}
}
