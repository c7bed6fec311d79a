/*
 * Defines a protobuf-net entry held in Msg_S_C_Online_View.listLimit: a required nTime integer as
 * field 1, a required strBtn string as field 2 and a repeated list of sOnLineItemList items as
 * field 3. Its layout mirrors sLimitAwardsList, except that field 1 is nTime and the items are
 * sOnLineItemList.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sOnLineAwardsList")]
	public class sOnLineAwardsList : global::ProtoBuf.IExtensible
	{
		public sOnLineAwardsList()
		{
		}

		private int _nTime;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nTime
		{
			get { return _nTime; }
			set { _nTime = value; }
		}

		private string _strBtn;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}

		/// <summary>
		/// Get-only and created up front, so it is never null. Deserializing appends items to it
		/// rather than replacing the list.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineItemList>
			_listItem = new global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineItemList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineItemList> listItem
		{
			get { return _listItem; }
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
