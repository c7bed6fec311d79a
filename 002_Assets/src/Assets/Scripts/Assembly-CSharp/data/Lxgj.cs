/*
 * Defines protobuf-net contracts for a request holding an index, a view message that nests two
 * repeated record types plus an index, and a text-only message. The nested records, sLgfInfo and
 * sAwardItem, never appear alone here; they travel only inside the view's lists. All classes are
 * plain property bags with no logic, so wire compatibility rests entirely on the tag numbers and
 * formats in the attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace LxgjMsg
{
	[ProtoContract(Name="sLgfInfo")]
	[Serializable]
	public class sLgfInfo : IExtensible
	{
		private bool _bCanIn;
		private string _strName;
		private string _strOpenStr;
		private string _strAwardStr;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="bCanIn", DataFormat = DataFormat.Default)]
		public bool bCanIn
		{
			get { return _bCanIn; }
			set { _bCanIn = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get { return _strName; }
			set { _strName = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="strOpenStr", DataFormat = DataFormat.Default)]
		public string strOpenStr
		{
			get { return _strOpenStr; }
			set { _strOpenStr = value; }
		}
		
		[ProtoMember(4, IsRequired=true, Name="strAwardStr", DataFormat = DataFormat.Default)]
		public string strAwardStr
		{
			get { return _strAwardStr; }
			set { _strAwardStr = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sLgfInfo()
		{
		}

	}

	[ProtoContract(Name="sAwardItem")]
	[Serializable]
	public class sAwardItem : IExtensible
	{
		private int _nItemId;
		private int _nCount;
		private IExtension extensionObject;
		
		/// <summary>
		/// TwosComplement encodes the int as a plain varint, so small non-negative ids take one or
		/// two bytes but any negative value always takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sAwardItem()
		{
		}

	}

	[ProtoContract(Name="Msg_C_S_Lxgj")]
	[Serializable]
	public class Msg_C_S_Lxgj : IExtensible
	{
		private int _nIndex;
		private IExtension extensionObject;
		
		/// <summary>
		/// This nIndex is at tag 1, while the view message carries its own nIndex at tag 5; the
		/// names match but the tags do not, so each type must be parsed with its own contract.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C_S_Lxgj()
		{
		}

	}

	[ProtoContract(Name="Msg_S_C_Lxgj_View")]
	[Serializable]
	public class Msg_S_C_Lxgj_View : IExtensible
	{
		private bool _bVipMultExpState;
		private int _nShopType;
		/// <summary>
		/// Readonly and created up front, so the list is never null; an empty list writes nothing
		/// to the wire, and a missing field leaves it empty after reading.
		/// </summary>
		private readonly List<sLgfInfo> _roomInfoList = new List<sLgfInfo>();
		private readonly List<sAwardItem> _awardItemList = new List<sAwardItem>();
		private int _nIndex;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="bVipMultExpState", DataFormat = DataFormat.Default)]
		public bool bVipMultExpState
		{
			get { return _bVipMultExpState; }
			set { _bVipMultExpState = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nShopType", DataFormat = DataFormat.TwosComplement)]
		public int nShopType
		{
			get { return _nShopType; }
			set { _nShopType = value; }
		}
		
		/// <summary>
		/// Not required and getter-only, so protobuf-net fills this repeated field by adding each
		/// decoded sLgfInfo to the existing list through the getter, in wire order.
		/// </summary>
		[ProtoMember(3, Name="roomInfoList", DataFormat = DataFormat.Default)]
		public List<sLgfInfo> roomInfoList
		{
			get { return _roomInfoList; }
		}
		
		[ProtoMember(4, Name="awardItemList", DataFormat = DataFormat.Default)]
		public List<sAwardItem> awardItemList
		{
			get { return _awardItemList; }
		}
		
		[ProtoMember(5, IsRequired=true, Name="nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}
		
		/// <summary>
		/// Returns the stored unknown-field buffer, creating it only when createIfMissing is true;
		/// otherwise it may return null when nothing unknown was read.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S_C_Lxgj_View()
		{
		}

	}

	[ProtoContract(Name="Msg_S_C_Lxgj_Hepl")]
	[Serializable]
	public class Msg_S_C_Lxgj_Hepl : IExtensible
	{
		private string _strTips;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="strTips", DataFormat = DataFormat.Default)]
		public string strTips
		{
			get { return _strTips; }
			set { _strTips = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S_C_Lxgj_Hepl()
		{
		}

	}
}
