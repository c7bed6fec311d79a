/*
 * Defines the protobuf-net contracts for a listing exchange: listing records, two lookup record
 * types, and request and reply messages for browsing, adding, removing, buying and tip text.
 * Listings are identified by the string strMarketID, which sMarketInfo carries and which the
 * delete and buy requests send back under the same field name. The browse reply repeats the five
 * filter fields of the browse request under the same names but at tags shifted by two, so one type
 * cannot be decoded as the other. The classes hold no logic; every field is a getter/setter or a
 * getter-only list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace MarketMsg
{
	/// <summary>
	/// One listing row; in this file it appears only as an element of the marketList and selfList
	/// reply lists, never as a standalone message.
	/// </summary>
	[ProtoContract(Name="sMarketInfo")]
	[Serializable]
	public class sMarketInfo : IExtensible
	{
		/// <summary>
		/// A string rather than an int, so it is written as length-prefixed UTF-8 bytes; the delete
		/// and buy requests carry a field with the same name and format.
		/// </summary>
		private string _strMarketID;
		private int _nItemID;
		private string _strItemName;
		private int _nCount;
		private int _nPrice;
		private int _nRemainTime;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="strMarketID", DataFormat = DataFormat.Default)]
		public string strMarketID
		{
			get { return _strMarketID; }
			set { _strMarketID = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="strItemName", DataFormat = DataFormat.Default)]
		public string strItemName
		{
			get { return _strItemName; }
			set { _strItemName = value; }
		}
		
		/// <summary>
		/// All ints in this record are required, so zero counts and prices are still written with
		/// their tag rather than omitted.
		/// </summary>
		[ProtoMember(4, IsRequired=true, Name="nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}
		
		[ProtoMember(5, IsRequired=true, Name="nPrice", DataFormat = DataFormat.TwosComplement)]
		public int nPrice
		{
			get { return _nPrice; }
			set { _nPrice = value; }
		}
		
		[ProtoMember(6, IsRequired=true, Name="nRemainTime", DataFormat = DataFormat.TwosComplement)]
		public int nRemainTime
		{
			get { return _nRemainTime; }
			set { _nRemainTime = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sMarketInfo()
		{
		}

	}

	/// <summary>
	/// Pairs an integer type with text; the extra-info reply carries a list of these, so several
	/// types may arrive in one message.
	/// </summary>
	[ProtoContract(Name="sMarketLvInfo")]
	[Serializable]
	public class sMarketLvInfo : IExtensible
	{
		private int _nType;
		private string _strContent;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="strContent", DataFormat = DataFormat.Default)]
		public string strContent
		{
			get { return _strContent; }
			set { _strContent = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sMarketLvInfo()
		{
		}

	}

	/// <summary>
	/// Like sMarketLvInfo it has an nType, but nothing here keeps types unique within the costList
	/// that carries it.
	/// </summary>
	[ProtoContract(Name="sMarketCostInfo")]
	[Serializable]
	public class sMarketCostInfo : IExtensible
	{
		private int _nType;
		private int _nSellTime;
		private int _nCost;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nSellTime", DataFormat = DataFormat.TwosComplement)]
		public int nSellTime
		{
			get { return _nSellTime; }
			set { _nSellTime = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="nCost", DataFormat = DataFormat.TwosComplement)]
		public int nCost
		{
			get { return _nCost; }
			set { _nCost = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sMarketCostInfo()
		{
		}

	}

	/// <summary>
	/// Browse request carrying page and filter fields at tags 1 to 5, all required and so written
	/// even when zero.
	/// </summary>
	[ProtoContract(Name="Msg_C2S_Market_Notify_Main")]
	[Serializable]
	public class Msg_C2S_Market_Notify_Main : IExtensible
	{
		/// <summary>
		/// A plain int with no lower bound in this class; page 0 or negative values are sent
		/// unchanged.
		/// </summary>
		private int _nPage;
		private int _nPageType;
		private string _strSearch;
		private int _nLevelType;
		private int _nCareJob;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nPage", DataFormat = DataFormat.TwosComplement)]
		public int nPage
		{
			get { return _nPage; }
			set { _nPage = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nPageType", DataFormat = DataFormat.TwosComplement)]
		public int nPageType
		{
			get { return _nPageType; }
			set { _nPageType = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="strSearch", DataFormat = DataFormat.Default)]
		public string strSearch
		{
			get { return _strSearch; }
			set { _strSearch = value; }
		}
		
		[ProtoMember(4, IsRequired=true, Name="nLevelType", DataFormat = DataFormat.TwosComplement)]
		public int nLevelType
		{
			get { return _nLevelType; }
			set { _nLevelType = value; }
		}
		
		[ProtoMember(5, IsRequired=true, Name="nCareJob", DataFormat = DataFormat.TwosComplement)]
		public int nCareJob
		{
			get { return _nCareJob; }
			set { _nCareJob = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C2S_Market_Notify_Main()
		{
		}

	}

	[ProtoContract(Name="Msg_S2C_Market_Answer_Main")]
	[Serializable]
	public class Msg_S2C_Market_Answer_Main : IExtensible
	{
		/// <summary>
		/// Readonly list created at construction; decoding appends each sMarketInfo to it, so
		/// merging a second payload into the same instance adds rows after the earlier ones rather
		/// than replacing them.
		/// </summary>
		private readonly List<sMarketInfo> _marketList = new List<sMarketInfo>();
		private int _nPrePageCount;
		private int _nPage;
		private int _nPageType;
		private string _strSearch;
		private int _nLevelType;
		private int _nCareJob;
		private IExtension extensionObject;
		
		[ProtoMember(1, Name="marketList", DataFormat = DataFormat.Default)]
		public List<sMarketInfo> marketList
		{
			get { return _marketList; }
		}
		
		/// <summary>
		/// Required, so it is written even when zero; it sits at tag 2 between the list and the
		/// echoed filter fields.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="nPrePageCount", DataFormat = DataFormat.TwosComplement)]
		public int nPrePageCount
		{
			get { return _nPrePageCount; }
			set { _nPrePageCount = value; }
		}
		
		/// <summary>
		/// Tags 3 to 7 hold the same five fields as the browse request's tags 1 to 5; for example,
		/// nPage is tag 1 in the request but tag 3 here, so copying by tag number would misplace
		/// every field.
		/// </summary>
		[ProtoMember(3, IsRequired=true, Name="nPage", DataFormat = DataFormat.TwosComplement)]
		public int nPage
		{
			get { return _nPage; }
			set { _nPage = value; }
		}
		
		[ProtoMember(4, IsRequired=true, Name="nPageType", DataFormat = DataFormat.TwosComplement)]
		public int nPageType
		{
			get { return _nPageType; }
			set { _nPageType = value; }
		}
		
		[ProtoMember(5, IsRequired=true, Name="strSearch", DataFormat = DataFormat.Default)]
		public string strSearch
		{
			get { return _strSearch; }
			set { _strSearch = value; }
		}
		
		[ProtoMember(6, IsRequired=true, Name="nLevelType", DataFormat = DataFormat.TwosComplement)]
		public int nLevelType
		{
			get { return _nLevelType; }
			set { _nLevelType = value; }
		}
		
		[ProtoMember(7, IsRequired=true, Name="nCareJob", DataFormat = DataFormat.TwosComplement)]
		public int nCareJob
		{
			get { return _nCareJob; }
			set { _nCareJob = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		/// <summary>
		/// Empty because the list field is already initialised by its field initialiser, and the
		/// scalars start at zero or null.
		/// </summary>
		public Msg_S2C_Market_Answer_Main()
		{
		}

	}

	[ProtoContract(Name="Msg_S2C_Market_Answer_Self_Info")]
	[Serializable]
	public class Msg_S2C_Market_Answer_Self_Info : IExtensible
	{
		/// <summary>
		/// Only the list is declared, so an instance with no rows serializes to zero bytes, apart
		/// from any stored unknown fields.
		/// </summary>
		private readonly List<sMarketInfo> _selfList = new List<sMarketInfo>();

		private IExtension extensionObject;
		
		[ProtoMember(1, Name="selfList", DataFormat = DataFormat.Default)]
		public List<sMarketInfo> selfList
		{
			get { return _selfList; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Answer_Self_Info()
		{
		}

	}

	/// <summary>
	/// Add request of four required ints, sent exactly as set with no range check in this class, so
	/// a negative count or price is encoded as a ten-byte varint.
	/// </summary>
	[ProtoContract(Name="Msg_C2S_Market_Notify_Add")]
	[Serializable]
	public class Msg_C2S_Market_Notify_Add : IExtensible
	{
		private int _nPos;
		private int _nCount;
		private int _nPrice;
		private int _nSellType;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nPos", DataFormat = DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="nPrice", DataFormat = DataFormat.TwosComplement)]
		public int nPrice
		{
			get { return _nPrice; }
			set { _nPrice = value; }
		}
		
		[ProtoMember(4, IsRequired=true, Name="nSellType", DataFormat = DataFormat.TwosComplement)]
		public int nSellType
		{
			get { return _nSellType; }
			set { _nSellType = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C2S_Market_Notify_Add()
		{
		}

	}

	/// <summary>
	/// Same layout as the delete and buy results: a single required bool at tag 1, so the bytes
	/// alone cannot say which of the three replies they are; the receiver must choose the type.
	/// </summary>
	[ProtoContract(Name="Msg_S2C_Market_Add_Result")]
	[Serializable]
	public class Msg_S2C_Market_Add_Result : IExtensible
	{
		private bool _bSuccess;
		private IExtension extensionObject;
		
		/// <summary>
		/// Written even when false because it is required, so a failure reply is two bytes, the tag
		/// and then zero, rather than empty.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="bSuccess", DataFormat = DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Add_Result()
		{
		}

	}

	[ProtoContract(Name="Msg_C2S_Market_Notify_Del")]
	[Serializable]
	public class Msg_C2S_Market_Notify_Del : IExtensible
	{
		private string _strMarketID;
		private IExtension extensionObject;
		
		/// <summary>
		/// Not a numeric index: it takes the string strMarketID from a listing row, the same value
		/// the buy request below also sends at tag 1.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="strMarketID", DataFormat = DataFormat.Default)]
		public string strMarketID
		{
			get { return _strMarketID; }
			set { _strMarketID = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C2S_Market_Notify_Del()
		{
		}

	}

	[ProtoContract(Name="Msg_S2C_Market_Del_Result")]
	[Serializable]
	public class Msg_S2C_Market_Del_Result : IExtensible
	{
		private bool _bSuccess;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="bSuccess", DataFormat = DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Del_Result()
		{
		}

	}

	/// <summary>
	/// Same single-string layout as the delete request, so these two requests cannot be told apart
	/// by their bytes alone either.
	/// </summary>
	[ProtoContract(Name="Msg_C2S_Market_Notify_Buy")]
	[Serializable]
	public class Msg_C2S_Market_Notify_Buy : IExtensible
	{
		private string _strMarketID;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="strMarketID", DataFormat = DataFormat.Default)]
		public string strMarketID
		{
			get { return _strMarketID; }
			set { _strMarketID = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C2S_Market_Notify_Buy()
		{
		}

	}

	[ProtoContract(Name="Msg_S2C_Market_Buy_Result")]
	[Serializable]
	public class Msg_S2C_Market_Buy_Result : IExtensible
	{
		private bool _bSuccess;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="bSuccess", DataFormat = DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Buy_Result()
		{
		}

	}

	/// <summary>
	/// Carries two independent repeated lists at tags 1 and 2; either may be empty, and an empty
	/// list adds nothing to the encoded bytes.
	/// </summary>
	[ProtoContract(Name="Msg_S2C_Market_Answer_Extra_Info")]
	[Serializable]
	public class Msg_S2C_Market_Answer_Extra_Info : IExtensible
	{
		private readonly List<sMarketLvInfo> _lvList = new List<sMarketLvInfo>();
		private readonly List<sMarketCostInfo> _costList = new List<sMarketCostInfo>();

		private IExtension extensionObject;
		
		[ProtoMember(1, Name="lvList", DataFormat = DataFormat.Default)]
		public List<sMarketLvInfo> lvList
		{
			get { return _lvList; }
		}
		
		[ProtoMember(2, Name="costList", DataFormat = DataFormat.Default)]
		public List<sMarketCostInfo> costList
		{
			get { return _costList; }
		}

		/// <summary>
		/// Forwards to protobuf-net's helper, which keeps fields with unrecognised tags read from
		/// the wire so they are written back if the same instance is serialized again.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Answer_Extra_Info()
		{
		}

	}

	/// <summary>
	/// Tips request holding only nType; the tips reply below repeats nType at the same tag 1,
	/// beside the text at tag 2.
	/// </summary>
	[ProtoContract(Name="Msg_C2S_Market_Notify_Tips")]
	[Serializable]
	public class Msg_C2S_Market_Notify_Tips : IExtensible
	{
		private int _nType;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C2S_Market_Notify_Tips()
		{
		}

	}

	[ProtoContract(Name="Msg_S2C_Market_Answer_Tips")]
	[Serializable]
	public class Msg_S2C_Market_Answer_Tips : IExtensible
	{
		private int _nType;
		private string _strTips;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		
		/// <summary>
		/// Required string; the tip text travels here as length-prefixed UTF-8 bytes at tag 2.
		/// </summary>
		[ProtoMember(2, IsRequired=true, Name="strTips", DataFormat = DataFormat.Default)]
		public string strTips
		{
			get { return _strTips; }
			set { _strTips = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_S2C_Market_Answer_Tips()
		{
		}

	}
}
