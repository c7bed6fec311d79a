/*
 * Defines one protobuf-net message holding a single required integer at tag 1, encoded as a plain
 * varint, so a negative value costs ten bytes on the wire.
 */
using System;
using ProtoBuf;

namespace Mail
{
	[ProtoContract(Name="Msg_C_S_Del_A_Mail")]
	[Serializable]
	public class Msg_C_S_Del_A_Mail : IExtensible
	{
		private int _nIndex;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C_S_Del_A_Mail()
		{
		}

	}
}
