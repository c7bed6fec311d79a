/*
 * Wire contract for a preview entry made of two integers, a level and an item id, which
 * protobuf-net reads and writes by field number.
 */
using System;
using ProtoBuf;

namespace Achieve
{
	//--------------------------------------------------------------------------

	// Message	: sXunzhangPreviewInfo
	// Desc		: 勋章预览

	[Serializable, ProtoContract(Name = @"sXunzhangPreviewInfo")]
	public partial class sXunzhangPreviewInfo : IExtensible
	{
		private int _nLevel;
		/// <summary>
		/// Field 1 is a plain varint, and IsRequired writes it even when it is 0, so a level of 3
		/// goes out as the bytes 0x08 0x03.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nLevel", DataFormat = DataFormat.TwosComplement)]
		public int nLevel
		{
			get { return _nLevel; }
			set { _nLevel = value; }
		}

		private int _nItemId;
		[ProtoMember(2, IsRequired = true, Name = @"nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
