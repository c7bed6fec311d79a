/*
 * Declares protobuf-net message contracts in the ShenQi namespace. Msg_C_S_Open_View,
 * Msg_C_S_Upgrade_ShenQi, Msg_C_S_Preview and Msg_C_S_ShenQi_Explain each hold a single int at tag
 * 1. Msg_S_C_View_Info reports state in seven required scalars. Msg_S_C_Preview carries a repeated
 * list of sShenQiPreviewInfo entries. Msg_S_C_ShenQi_Explain returns one string. As in the other
 * contracts, each class has a lazily created extension store for undeclared tags.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;
using System.Collections.Generic;

namespace ShenQi
{
	[global::ProtoBuf.ProtoContract(Name=@"sShenQiPreviewInfo")]
	[global::System.Serializable]
	public partial class sShenQiPreviewInfo : pb::IExtensible
	{
		/// <summary>
		/// Used only as the element type of Msg_S_C_Preview.ItemList; each entry is written as its
		/// own length-delimited block.
		/// </summary>
		public sShenQiPreviewInfo() {}
		
		private int _nItemId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}
		private int _nLevel;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nLevel
		{
			get { return _nLevel; }
			set { _nLevel = value; }
		}
		private int _nGrade;
		/// <summary>
		/// The three entry fields are required ints, so every list element carries all three even
		/// when they are zero.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nGrade
		{
			get { return _nGrade; }
			set { _nGrade = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Open_View")]
	[global::System.Serializable]
	public partial class Msg_C_S_Open_View : pb::IExtensible
	{
		public Msg_C_S_Open_View() {}
		
		private int _strType;
		/// <summary>
		/// Despite the str prefix this is an int, encoded as a varint; the four single-field
		/// request messages all put it at tag 1 with the same encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strType
		{
			get { return _strType; }
			set { _strType = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_View_Info")]
	[global::System.Serializable]
	public partial class Msg_S_C_View_Info : pb::IExtensible
	{
		public Msg_S_C_View_Info() {}
		
		private bool _bOpenState;
		/// <summary>
		/// A bool goes on the wire as a varint of 0 or 1; being required, false is still written.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bOpenState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bOpenState
		{
			get { return _bOpenState; }
			set { _bOpenState = value; }
		}
		private int _nNowGrade;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNowGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNowGrade
		{
			get { return _nNowGrade; }
			set { _nNowGrade = value; }
		}
		private int _nNowExp;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNowExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNowExp
		{
			get { return _nNowExp; }
			set { _nNowExp = value; }
		}
		private int _nNeedExp;
		/// <summary>
		/// Read together with nNowExp at tag 3; both are 32-bit ints, unlike the long used for
		/// cultivation in the Round messages.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNeedExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNeedExp
		{
			get { return _nNeedExp; }
			set { _nNeedExp = value; }
		}
		private int _nNowItemId;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nNowItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNowItemId
		{
			get { return _nNowItemId; }
			set { _nNowItemId = value; }
		}
		private int _nNextItemId;
		/// <summary>
		/// Item ids for the current and next state sit at tags 5 and 6, between the experience
		/// fields and nNowLevel at tag 7.
		/// </summary>
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nNextItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNextItemId
		{
			get { return _nNextItemId; }
			set { _nNextItemId = value; }
		}
		private int _nNowLevel;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nNowLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNowLevel
		{
			get { return _nNowLevel; }
			set { _nNowLevel = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Upgrade_ShenQi")]
	[global::System.Serializable]
	public partial class Msg_C_S_Upgrade_ShenQi : pb::IExtensible
	{
		public Msg_C_S_Upgrade_ShenQi() {}
		
		private int _strType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strType
		{
			get { return _strType; }
			set { _strType = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Preview")]
	[global::System.Serializable]
	public partial class Msg_C_S_Preview : pb::IExtensible
	{
		public Msg_C_S_Preview() {}
		
		private int _strType;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strType
		{
			get { return _strType; }
			set { _strType = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Preview")]
	[global::System.Serializable]
	public partial class Msg_S_C_Preview : pb::IExtensible
	{
		public Msg_S_C_Preview() {}
		
		/// <summary>
		/// Readonly and created up front, so ItemList is never null: an empty list on the wire
		/// decodes to an empty list here.
		/// </summary>
		private readonly global::System.Collections.Generic.List<ShenQi.sShenQiPreviewInfo> _ItemList = new global::System.Collections.Generic.List<ShenQi.sShenQiPreviewInfo>();
		/// <summary>
		/// IsRequired false suits a repeated field: with zero items nothing is written, and each
		/// item adds one tag-1 entry.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<ShenQi.sShenQiPreviewInfo> ItemList
		{
			// There is no setter, so protobuf-net fills the list by adding to the existing
			// instance; decoding into an object that already has items appends to them instead of
			// replacing them.
			get { return _ItemList; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_ShenQi_Explain")]
	[global::System.Serializable]
	public partial class Msg_C_S_ShenQi_Explain : pb::IExtensible
	{
		public Msg_C_S_ShenQi_Explain() {}
		
		private int _strType;
		/// <summary>
		/// The explain request has the same shape as the open, upgrade and preview requests; only
		/// the message type tells them apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int strType
		{
			get { return _strType; }
			set { _strType = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_ShenQi_Explain")]
	[global::System.Serializable]
	public partial class Msg_S_C_ShenQi_Explain : pb::IExtensible
	{
		public Msg_S_C_ShenQi_Explain() {}
		
		private string _strExplain;
		/// <summary>
		/// Returned as a single length-delimited UTF-8 string at tag 1.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strExplain", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strExplain
		{
			get { return _strExplain; }
			set { _strExplain = value; }
		}
		private pb::IExtension extensionObject;

		/// <summary>
		/// Same lazy pattern as the other contracts: the ref field is filled on first request when
		/// createIfMissing is true.
		/// </summary>
		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}

#endregion

#pragma warning restore 1591, 0612, 3021
