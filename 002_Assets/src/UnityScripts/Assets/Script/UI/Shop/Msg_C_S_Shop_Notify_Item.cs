/*
 * A protobuf-net contract holding one required integer under tag 1, plus an extension slot.
 */
using System;
using ProtoBuf;

namespace Shop
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Shop_Notify_Item
	// Desc		: 请求商店物品列表

	[Serializable, ProtoContract(Name = @"Msg_C_S_Shop_Notify_Item")]
	public partial class Msg_C_S_Shop_Notify_Item : IExtensible
	{
		private int _nType;
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		/// <summary>
		/// Filled lazily: Extensible.GetExtensionObject creates the store only when createIfMissing
		/// is true, and unknown fields read into it are written back out.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
