/*
 * Reply message carrying a list of sTreasureLogInfo entries as repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Answer_Score_Log
	// Desc		: 积分兑换记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Answer_Score_Log")]
	public partial class Msg_S_C_Treasure_Answer_Score_Log : IExtensible
	{
		/// <summary>
		/// Uses the same entry type as Msg_S_C_Treasure_Add_Score_Log.logInfo, so pushed entries
		/// and this reply's entries fit one list type; the list is empty when none arrive.
		/// </summary>
		private readonly List<sTreasureLogInfo> _logList = new List<sTreasureLogInfo>();
		[ProtoMember(1, Name = @"logList", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> logList
		{
			get { return _logList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
