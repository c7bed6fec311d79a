/*
 * Push message carrying a list of sAwardRecord entries as repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WonderfulAct
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Add_Server_Log
	// Desc		: 新增全服抽奖记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Add_Server_Log")]
	public partial class Msg_S_C_Add_Server_Log : IExtensible
	{
		/// <summary>
		/// Uses the same entry type as Msg_S_C_Luck_Round_Info.awardlist; the list is filled in
		/// place through the getter, each entry under tag 0x0A, and stays empty when none are sent.
		/// </summary>
		private readonly List<sAwardRecord> _awardlist = new List<sAwardRecord>();
		[ProtoMember(1, Name = @"awardlist", DataFormat = DataFormat.Default)]
		public List<sAwardRecord> awardlist
		{
			get { return _awardlist; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
