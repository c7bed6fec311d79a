/*
 * Protobuf contract for the medal information reply: seven required 32-bit ints, numbered 1 to 7
 * in declaration order, each encoded as a two's-complement varint. Each backing field is 0 until a
 * read sets it. The field numbers must match the peer's schema, so renumbering any member breaks
 * decoding.
 */
using System;
using ProtoBuf;

namespace Achieve
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Xunzhang_View
	// Desc		: 勋章信息

	[Serializable, ProtoContract(Name = @"Msg_S_C_Xunzhang_View")]
	public partial class Msg_S_C_Xunzhang_View : IExtensible
	{
		/// <summary>
		/// Required fields are written even when their value is 0.
		/// </summary>
		private int _nNowLevel;
		[ProtoMember(1, IsRequired = true, Name = @"nNowLevel", DataFormat = DataFormat.TwosComplement)]
		public int nNowLevel
		{
			get { return _nNowLevel; }
			set { _nNowLevel = value; }
		}

		private int _nNowItemId;
		[ProtoMember(2, IsRequired = true, Name = @"nNowItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNowItemId
		{
			get { return _nNowItemId; }
			set { _nNowItemId = value; }
		}

		private int _nNextItemId;
		[ProtoMember(3, IsRequired = true, Name = @"nNextItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNextItemId
		{
			get { return _nNextItemId; }
			set { _nNextItemId = value; }
		}

		/// <summary>
		/// nNowPoint and nNeedPoint arrive as separate raw values, and this class computes nothing
		/// from them.
		/// </summary>
		private int _nNowPoint;
		[ProtoMember(4, IsRequired = true, Name = @"nNowPoint", DataFormat = DataFormat.TwosComplement)]
		public int nNowPoint
		{
			get { return _nNowPoint; }
			set { _nNowPoint = value; }
		}

		private int _nNeedPoint;
		[ProtoMember(5, IsRequired = true, Name = @"nNeedPoint", DataFormat = DataFormat.TwosComplement)]
		public int nNeedPoint
		{
			get { return _nNeedPoint; }
			set { _nNeedPoint = value; }
		}

		private int _nOpenInfo;
		[ProtoMember(6, IsRequired = true, Name = @"nOpenInfo", DataFormat = DataFormat.TwosComplement)]
		public int nOpenInfo
		{
			get { return _nOpenInfo; }
			set { _nOpenInfo = value; }
		}

		private int _nShopId;
		[ProtoMember(7, IsRequired = true, Name = @"nShopId", DataFormat = DataFormat.TwosComplement)]
		public int nShopId
		{
			get { return _nShopId; }
			set { _nShopId = value; }
		}
		/// <summary>
		/// Holds fields the contract does not name, so a reply with extra fields keeps them when it
		/// is serialized again.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
