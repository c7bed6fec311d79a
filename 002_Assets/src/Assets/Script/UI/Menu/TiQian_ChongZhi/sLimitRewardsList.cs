/*
 * Defines one tier of the single-pay event as a protobuf-net message: the pay threshold, the
 * reward items (sItemList) and its button's text; Msg_S_C_SinglePay_View carries a list of these.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace SinglePay
{
	//--------------------------------------------------------------------------

	// Message	: sLimitRewardsList
	// Desc		: 单笔充值档位

	[Serializable, ProtoContract(Name = @"sLimitRewardsList")]
	public partial class sLimitRewardsList : IExtensible
	{
		private int _nPayLimit;
		[ProtoMember(1, IsRequired = true, Name = @"nPayLimit", DataFormat = DataFormat.TwosComplement)]
		public int nPayLimit
		{
			get { return _nPayLimit; }
			set { _nPayLimit = value; }
		}

		private readonly List<sItemList> _listItem = new List<sItemList>();
		/// <summary>
		/// Like the view's tier list, this item list is never null; when the field is absent, it
		/// decodes to an empty list.
		/// </summary>
		[ProtoMember(2, Name = @"listItem", DataFormat = DataFormat.Default)]
		public List<sItemList> listItem
		{
			get { return _listItem; }
		}

		private string _strBtn;
		[ProtoMember(3, IsRequired = true, Name = @"strBtn", DataFormat = DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
