/*
 * One award item as a protobuf-net message: its item id, count and bind info under tags 1 to 3.
 * Each is a required plain varint, so it is written even when it is zero, and a negative value
 * takes ten bytes.
 */
using System;
using ProtoBuf;

namespace VipPackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sAwardItemInfo
	// Desc		: VIP礼包物品

	[Serializable, ProtoContract(Name = @"sAwardItemInfo")]
	public partial class sAwardItemInfo : IExtensible
	{
		private int _nItemId;
		[ProtoMember(1, IsRequired = true, Name = @"nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}

		private int _nItemCount;
		[ProtoMember(2, IsRequired = true, Name = @"nItemCount", DataFormat = DataFormat.TwosComplement)]
		public int nItemCount
		{
			get { return _nItemCount; }
			set { _nItemCount = value; }
		}

		private int _nBindInfo;
		[ProtoMember(3, IsRequired = true, Name = @"nBindInfo", DataFormat = DataFormat.TwosComplement)]
		public int nBindInfo
		{
			get { return _nBindInfo; }
			set { _nBindInfo = value; }
		}
		/// <summary>
		/// Fields with other tags that are read from the stream are kept here and written back when
		/// the message is serialized again.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
