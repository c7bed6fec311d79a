/*
 * Log entry shared by each of the five treasure log messages, the three add pushes and the two
 * answer replies: two required strings around one required integer.
 */
using System;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: sTreasureLogInfo
	// Desc		: 寻宝记录

	[Serializable, ProtoContract(Name = @"sTreasureLogInfo")]
	public partial class sTreasureLogInfo : IExtensible
	{
		private string _strPlayerName;
		/// <summary>
		/// Field 1 is written as tag 0x0A followed by a length-prefixed UTF-8 name.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"strPlayerName", DataFormat = DataFormat.Default)]
		public string strPlayerName
		{
			get { return _strPlayerName; }
			set { _strPlayerName = value; }
		}

		private int _nItemID;
		/// <summary>
		/// Field 2 uses tag 0x10; field 3, the item name, follows as tag 0x1A.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private string _strItemName;
		[ProtoMember(3, IsRequired = true, Name = @"strItemName", DataFormat = DataFormat.Default)]
		public string strItemName
		{
			get { return _strItemName; }
			set { _strItemName = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
