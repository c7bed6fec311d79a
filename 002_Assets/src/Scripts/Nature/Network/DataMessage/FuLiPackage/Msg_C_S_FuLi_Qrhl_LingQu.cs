/*
 * Defines a protobuf-net message carrying one required integer, nIndex, as field 1.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_FuLi_Qrhl_LingQu")]
	public class Msg_C_S_FuLi_Qrhl_LingQu : global::ProtoBuf.IExtensible
	{
		public Msg_C_S_FuLi_Qrhl_LingQu()
		{
		}

		/// <summary>
		/// The field starts at 0, and the setter accepts any int without a range check. Keeping the
		/// index inside whatever list the receiver uses is left to the caller.
		/// </summary>
		private int _nIndex;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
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
