/*
 * Defines a protobuf-net entry held in Msg_S_C_FirstPay_View.listLimit, made of a required nDays
 * integer, a repeated list of FirstPay.sItemList as field 2 and a required strBtn string as field
 * 3. The nesting runs from the view message to this entry to its items, and each level is a
 * length-delimited submessage.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FirstPay
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sLimitRewardsList")]
	public class sLimitRewardsList : global::ProtoBuf.IExtensible
	{
		public sLimitRewardsList()
		{
		}

		private int _nDays;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nDays
		{
			get { return _nDays; }
			set { _nDays = value; }
		}

		/// <summary>
		/// Get-only and created up front, so it is never null. An entry with no items writes no
		/// field 2 bytes at all.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FirstPay.sItemList>
			_listItem = new global::System.Collections.Generic.List<FirstPay.sItemList>();

		[global::ProtoBuf.ProtoMember(2, Name = @"listItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FirstPay.sItemList> listItem
		{
			get { return _listItem; }
		}

		/// <summary>
		/// Starts as null until the setter or the deserializer assigns it. As field 3 its key byte
		/// is 0x1A, followed by the UTF-8 length and the bytes.
		/// </summary>
		private string _strBtn;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}

		#region Implementation of IExtensible

		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		#endregion
	}
}
