/*
 * Defines a protobuf-net message whose only content is a repeated field 1 of sLimitRewardsList
 * entries. Each entry is written as its own length-delimited submessage, in list order.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FirstPay
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_FirstPay_View")]
	public class Msg_S_C_FirstPay_View : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_FirstPay_View()
		{
		}

		/// <summary>
		/// The list is created with the object and has no setter, so it is never null and callers
		/// fill it in place. protobuf-net appends decoded entries to this list, and an empty list
		/// writes nothing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FirstPay.sLimitRewardsList>
			_listLimit = new global::System.Collections.Generic.List<FirstPay.sLimitRewardsList>();

		[global::ProtoBuf.ProtoMember(1, Name = @"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FirstPay.sLimitRewardsList> listLimit
		{
			get { return _listLimit; }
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
