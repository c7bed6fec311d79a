/*
 * Defines two protobuf-net message contracts, one carrying a single text field and one carrying a
 * single flag. Each keeps unknown wire fields in its extension slot, so they survive a
 * read-then-write round trip.
 */
using System;
using ProtoBuf;

namespace KingWarMsg
{
	[ProtoContract(Name="Msg_S_C_KingWar_Be_Declare_War")]
	[Serializable]
	public class Msg_S_C_KingWar_Be_Declare_War : IExtensible
	{
		private string _strContent;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="strContent", DataFormat = DataFormat.Default)]
		public string strContent
		{
			get { return _strContent; }
			set { _strContent = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S_C_KingWar_Be_Declare_War()
		{
		}

	}

	[ProtoContract(Name="Msg_S_C_KingWar_War_State")]
	[Serializable]
	public class Msg_S_C_KingWar_War_State : IExtensible
	{
		private bool _bBegin;
		private IExtension extensionObject;
		
		/// <summary>
		/// IsRequired makes protobuf-net write tag 1 even when the value is false, so the field is
		/// present on the wire in both states.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="bBegin", DataFormat = DataFormat.Default)]
		public bool bBegin
		{
			get { return _bBegin; }
			set { _bBegin = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S_C_KingWar_War_State()
		{
		}

	}
}
