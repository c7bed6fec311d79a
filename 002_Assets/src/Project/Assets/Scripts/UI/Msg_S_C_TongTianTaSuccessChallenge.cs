/*
 * Challenge-success message with a required flag and a list of sItemList entries, the same entry
 * type as the view message's two item lists.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TongTianTaSuccessChallenge
	// Desc		: 通天塔挑战成功

	[Serializable, ProtoContract(Name = @"Msg_S_C_TongTianTaSuccessChallenge")]
	public partial class Msg_S_C_TongTianTaSuccessChallenge : IExtensible
	{
		private bool _bMaxFloor;
		/// <summary>
		/// A bool is encoded as a varint of 0 or 1; the field is required, so false is sent as 0x08
		/// 0x00.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"bMaxFloor", DataFormat = DataFormat.Default)]
		public bool bMaxFloor
		{
			get { return _bMaxFloor; }
			set { _bMaxFloor = value; }
		}

		/// <summary>
		/// Each item is one length-prefixed entry under tag 0x12; the list stays empty when none
		/// arrive.
		/// </summary>
		private readonly List<sItemList> _listItem = new List<sItemList>();
		[ProtoMember(2, Name = @"listItem", DataFormat = DataFormat.Default)]
		public List<sItemList> listItem
		{
			get { return _listItem; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
