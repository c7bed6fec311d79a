/*
 * Message carrying one required integer, the score, as field 1.
 */
using System;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Update_Score
	// Desc		: 寻宝积分

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Update_Score")]
	public partial class Msg_S_C_Treasure_Update_Score : IExtensible
	{
		private int _nScore;
		/// <summary>
		/// Plain varint: a score of 1000 encodes as 0x08 0xE8 0x07, and a negative score would take
		/// ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nScore", DataFormat = DataFormat.TwosComplement)]
		public int nScore
		{
			get { return _nScore; }
			set { _nScore = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
