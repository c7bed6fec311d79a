/*
 * A protobuf-net message for one reward item. Field 1 holds the item id and field 2 its count,
 * both required. TowerUIDialog.InitWipeData passes them to each reward slot's SetItem and SetNum.
 */
using System;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: sItemList
	// Desc		: 奖励物品

	[Serializable, ProtoContract(Name = @"sItemList")]
	public partial class sItemList : IExtensible
	{
		private int _nId;
		[ProtoMember(1, IsRequired = true, Name = @"nId", DataFormat = DataFormat.TwosComplement)]
		public int nId
		{
			get { return _nId; }
			set { _nId = value; }
		}

		private int _nNum;
		[ProtoMember(2, IsRequired = true, Name = @"nNum", DataFormat = DataFormat.TwosComplement)]
		public int nNum
		{
			get { return _nNum; }
			set { _nNum = value; }
		}
		/// <summary>
		/// Holds any fields that the contract does not name, so they survive a read and a rewrite.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
