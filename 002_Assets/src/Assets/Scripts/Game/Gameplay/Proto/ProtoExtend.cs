/*
 * Declares one protobuf-net contract whose single required field, nCound, is written as a varint
 * under tag 1, so a value of 3 serializes to the bytes 08 03. Fields it does not declare are kept
 * in extensionObject.
 */
using System;
using DG.Tweening;
using ProtoBuf;
using UnityEngine;

namespace DefenseCattle
{
	//通知所有人这波怪完成开启下一波
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_DefenseCattle_Update_Mon_Round")]
	public class Msg_S_C_DefenseCattle_Update_Mon_Round : global::ProtoBuf.IExtensible
	{
		private int _nCound;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCound
		{
			get { return _nCound; }
			set { _nCound = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
