/*
 * A protobuf-net contract for a request carrying three required 32-bit integers, tagged 1 to 3,
 * with an extension slot that keeps any fields this class does not declare.
 */
using System;
using ProtoBuf;

namespace Shop
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Shop_Buy
	// Desc		: 购买商店物品

	[Serializable, ProtoContract(Name = @"Msg_C_S_Shop_Buy")]
	public partial class Msg_C_S_Shop_Buy : IExtensible
	{
		private int _nID;
		/// <summary>
		/// Tag numbers 1 to 3, not the names, identify the fields on the wire, and IsRequired makes
		/// protobuf-net write each one even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nID", DataFormat = DataFormat.TwosComplement)]
		public int nID
		{
			get { return _nID; }
			set { _nID = value; }
		}

		private int _nCount;
		[ProtoMember(2, IsRequired = true, Name = @"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		private int _nParam1;
		[ProtoMember(3, IsRequired = true, Name = @"nParam1", DataFormat = DataFormat.TwosComplement)]
		public int nParam1
		{
			get { return _nParam1; }
			set { _nParam1 = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
