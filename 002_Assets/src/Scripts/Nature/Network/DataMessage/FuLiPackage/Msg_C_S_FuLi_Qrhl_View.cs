/*
 * Defines a protobuf-net message whose content is a repeated field 1 of sQrhlDayList entries. Each
 * entry holds its own list of sQrhlItemList items, so one message carries a two-level tree.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_FuLi_Qrhl_View")]
	public class Msg_C_S_FuLi_Qrhl_View : global::ProtoBuf.IExtensible
	{
		public Msg_C_S_FuLi_Qrhl_View()
		{
		}

		/// <summary>
		/// Readonly and created with the object, so listDay is never null and is filled in place.
		/// protobuf-net appends decoded entries here.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlDayList>
			_listDay = new global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlDayList>();

		[global::ProtoBuf.ProtoMember(1, Name = @"listDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlDayList> listDay
		{
			get { return _listDay; }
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
