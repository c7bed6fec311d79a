/*
 * Defines a protobuf-net message that combines a required nOnlineTime integer (field 1) with two
 * repeated lists: listWeek of sOnLineWeekList entries (field 2) and listLimit of sOnLineAwardsList
 * entries (field 3). Each award entry carries its own list of sOnLineItemList items, so the
 * message nests three levels deep.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Online_View")]
	public class Msg_S_C_Online_View : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_Online_View()
		{
		}

		private int _nOnlineTime;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nOnlineTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nOnlineTime
		{
			get { return _nOnlineTime; }
			set { _nOnlineTime = value; }
		}

		/// <summary>
		/// Both lists are get-only and created with the object, so neither is ever null. A message
		/// with both lists empty serializes to just the nOnlineTime field.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineWeekList>
			_listWeek = new global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineWeekList>();

		[global::ProtoBuf.ProtoMember(2, Name = @"listWeek", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineWeekList> listWeek
		{
			get { return _listWeek; }
		}

		/// <summary>
		/// Entries keep their list order on the wire and are appended in that same order when read
		/// back.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineAwardsList>
			_listLimit = new global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineAwardsList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sOnLineAwardsList> listLimit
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
