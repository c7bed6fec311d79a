/*
 * Push message whose only field is a repeated list of sTreasureLogInfo entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Add_Score_Log
	// Desc		: 新增积分兑换记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Add_Score_Log")]
	public partial class Msg_S_C_Treasure_Add_Score_Log : IExtensible
	{
		/// <summary>
		/// The list is readonly and created here, so it is never null; protobuf-net adds each
		/// decoded entry, tagged 0x0A, through the getter, which is why no setter is needed.
		/// </summary>
		private readonly List<sTreasureLogInfo> _logInfo = new List<sTreasureLogInfo>();
		[ProtoMember(1, Name = @"logInfo", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> logInfo
		{
			get { return _logInfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
