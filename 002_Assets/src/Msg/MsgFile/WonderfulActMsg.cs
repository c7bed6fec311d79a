/*
 * Defines protobuf-net data contracts for activity titles, grade rewards, limited and secret shop
 * items, rankings, luck entries and award records. Msg_S_C_Send_Act_Title_Info is the one
 * container of activity titles and holds a repeated list of sWonderfulActInfo. sActAward is the
 * shared item triple of id, count and bind, nested as a repeated field in both sActGradeInfo and
 * sRankInfo. sLimitShopInfo, sSceretShopInfo, sLuckInfo and sAwardRecord are not nested in any
 * class here. None of the classes carry logic or shared state. Only sActGradeInfo has an optional
 * field, nCanGiveAward, whose presence is tracked apart from its value.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;
/// <summary>
/// WonderfulActmsg
/// 
/// 精彩活动消息代码
/// </summary>
namespace WonderfulAct
{
	//--------------------------------------------------------------------------
	// Message: sWonderfulActInfo

	// Desc	:单个精彩活动结构

	[Serializable, ProtoContract(Name=@"sWonderfulActInfo")]
	public partial class sWonderfulActInfo : IExtensible
	{
		
		/// <summary>
		/// These three required fields are always written, so each title entry on the wire carries
		/// a name, a type and a red-point value, even when they are empty or 0.
		/// </summary>
		private string _strActName;
		[ProtoMember(1, IsRequired = true, Name=@"strActName", DataFormat = DataFormat.Default)]
		public string strActName
		{
			get { return _strActName; }
			set { _strActName = value; }
		}

		private int _nActType;
		[ProtoMember(2, IsRequired = true, Name=@"nActType", DataFormat = DataFormat.TwosComplement)]
		public int nActType
		{
			get { return _nActType; }
			set { _nActType = value; }
		}

		/// <summary>
		/// This is an int rather than a bool, so any value passes through unchanged; the class
		/// gives no meaning to 0 or to nonzero values.
		/// </summary>
		private int _nRedPoint;
		[ProtoMember(3, IsRequired = true, Name=@"nRedPoint", DataFormat = DataFormat.TwosComplement)]
		public int nRedPoint
		{
			get { return _nRedPoint; }
			set { _nRedPoint = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/**************************************************/
	// Message: sActGradeInfo

	// Desc	:单个等级礼包

	[Serializable, ProtoContract(Name=@"sActGradeInfo")]
	public partial class sActGradeInfo : IExtensible
	{
		
		/// <summary>
		/// The needed value and the award state are independent ints; the class does not compare
		/// nNeedValue with anything before storing it.
		/// </summary>
		private int _nNeedValue;
		[ProtoMember(1, IsRequired = true, Name=@"nNeedValue", DataFormat = DataFormat.TwosComplement)]
		public int nNeedValue
		{
			get { return _nNeedValue; }
			set { _nNeedValue = value; }
		}

		private int _nAwardState;
		[ProtoMember(2, IsRequired = true, Name=@"nAwardState", DataFormat = DataFormat.TwosComplement)]
		public int nAwardState
		{
			get { return _nAwardState; }
			set { _nAwardState = value; }
		}

		private string _strGradeExp;
		[ProtoMember(3, IsRequired = true, Name=@"strGradeExp", DataFormat = DataFormat.Default)]
		public string strGradeExp
		{
			get { return _strGradeExp; }
			set { _strGradeExp = value; }
		}

		/// <summary>
		/// The nested repeated messages are each written as a length-prefixed sActAward under tag
		/// 4. The readonly list is never null, and decoding appends entries in arrival order.
		/// </summary>
		private readonly List<sActAward> _awardlist = new List<sActAward>();
		[ProtoMember(4, Name=@"awardlist", DataFormat = DataFormat.Default)]
		public List<sActAward> awardlist
		{
				get { return _awardlist; }
		}

		/// <summary>
		/// The nullable backing value separates a missing tag 5 from a received 0. Reading it
		/// returns 0 in either case, so check nCanGiveAwardSpecified before treating 0 as a real
		/// value.
		/// </summary>
		private int? _nCanGiveAward;
		[ProtoMember(5, IsRequired = false, Name=@"nCanGiveAward", DataFormat = DataFormat.TwosComplement)]
		public int nCanGiveAward
		{
			get { return _nCanGiveAward ?? default(int); }
			set { _nCanGiveAward = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool nCanGiveAwardSpecified
		{
			get { return _nCanGiveAward != null; }
			set
			{
				bool useValue = value;

				// The setter changes state only when the requested presence differs. With the
				// field null, setting it true stores 0, which is what the getter returns; setting
				// it false drops the value back to null.
				if (useValue != (_nCanGiveAward == null))
					_nCanGiveAward = useValue ? nCanGiveAward : default(int?);
			}
		}
		/// <summary>
		/// protobuf-net calls these by name to decide whether tag 5 is written and to clear it.
		/// Both go through nCanGiveAwardSpecified, so the null backing value stays the single
		/// record of presence.
		/// </summary>
		private bool ShouldSerializenCanGiveAward() { return nCanGiveAwardSpecified; }
		private void ResetnCanGiveAward() { nCanGiveAwardSpecified = false; }
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sActAward

	// Desc	:道具结构

	[Serializable, ProtoContract(Name=@"sActAward")]
	public partial class sActAward : IExtensible
	{
		
		/// <summary>
		/// This type serves as the element type of the awardlist in both sActGradeInfo and
		/// sRankInfo, so changing a tag here changes how both containers decode.
		/// </summary>
		private int _nItemId;
		[ProtoMember(1, IsRequired = true, Name=@"nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}

		private int _nCount;
		[ProtoMember(2, IsRequired = true, Name=@"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		/// <summary>
		/// nBind is stored as an int, not a bool, and is always written; the class places no limit
		/// on its values.
		/// </summary>
		private int _nBind;
		[ProtoMember(3, IsRequired = true, Name=@"nBind", DataFormat = DataFormat.TwosComplement)]
		public int nBind
		{
			get { return _nBind; }
			set { _nBind = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sLimitShopInfo

	// Desc	:单个限时商店物品

	[Serializable, ProtoContract(Name=@"sLimitShopInfo")]
	public partial class sLimitShopInfo : IExtensible
	{
		
		/// <summary>
		/// sSceretShopInfo uses the same wire types at every tag: ints at tags 1 to 7 and 9, and a
		/// string at tag 8. Bytes of one type therefore decode as the other without error, and the
		/// values are read into different properties. For example, nShopLimit lands in nLeftCount,
		/// nPos in nShopId and nOriginalPrice in nBuyState.
		/// </summary>
		private int _nItemID;
		[ProtoMember(1, IsRequired = true, Name=@"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private int _nCount;
		[ProtoMember(2, IsRequired = true, Name=@"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		private int _nBind;
		[ProtoMember(3, IsRequired = true, Name=@"nBind", DataFormat = DataFormat.TwosComplement)]
		public int nBind
		{
			get { return _nBind; }
			set { _nBind = value; }
		}

		/// <summary>
		/// The limit is an independent int; nothing here relates it to nCount or stops it from
		/// being 0 or negative.
		/// </summary>
		private int _nShopLimit;
		[ProtoMember(4, IsRequired = true, Name=@"nShopLimit", DataFormat = DataFormat.TwosComplement)]
		public int nShopLimit
		{
			get { return _nShopLimit; }
			set { _nShopLimit = value; }
		}

		private int _nMoneyType;
		[ProtoMember(5, IsRequired = true, Name=@"nMoneyType", DataFormat = DataFormat.TwosComplement)]
		public int nMoneyType
		{
			get { return _nMoneyType; }
			set { _nMoneyType = value; }
		}

		/// <summary>
		/// nPrice and nOriginalPrice under tag 9 are stored separately and never compared. For
		/// example, nPrice 80 with nOriginalPrice 100 is kept exactly as given, and so is a price
		/// above the original.
		/// </summary>
		private int _nPrice;
		[ProtoMember(6, IsRequired = true, Name=@"nPrice", DataFormat = DataFormat.TwosComplement)]
		public int nPrice
		{
			get { return _nPrice; }
			set { _nPrice = value; }
		}

		private int _nPos;
		[ProtoMember(7, IsRequired = true, Name=@"nPos", DataFormat = DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}

		/// <summary>
		/// The item name is required and always written, so a buyer's view of the item gets a name
		/// string alongside the numeric id.
		/// </summary>
		private string _strItemName;
		[ProtoMember(8, IsRequired = true, Name=@"strItemName", DataFormat = DataFormat.Default)]
		public string strItemName
		{
			get { return _strItemName; }
			set { _strItemName = value; }
		}

		private int _nOriginalPrice;
		[ProtoMember(9, IsRequired = true, Name=@"nOriginalPrice", DataFormat = DataFormat.TwosComplement)]
		public int nOriginalPrice
		{
			get { return _nOriginalPrice; }
			set { _nOriginalPrice = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sSceretShopInfo

	// Desc	:单个秘藏物品

	[Serializable, ProtoContract(Name=@"sSceretShopInfo")]
	public partial class sSceretShopInfo : IExtensible
	{
		
		/// <summary>
		/// Field for field, this type matches sLimitShopInfo in wire type, so the two must not be
		/// swapped. A mismatch raises no error and only puts values under the wrong meaning.
		/// </summary>
		private int _nItemID;
		[ProtoMember(1, IsRequired = true, Name=@"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private int _nCount;
		[ProtoMember(2, IsRequired = true, Name=@"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		private int _nBind;
		[ProtoMember(3, IsRequired = true, Name=@"nBind", DataFormat = DataFormat.TwosComplement)]
		public int nBind
		{
			get { return _nBind; }
			set { _nBind = value; }
		}

		/// <summary>
		/// The remaining count is a plain int with no lower bound enforced, so the class stores 0
		/// or a negative value unchanged.
		/// </summary>
		private int _nLeftCount;
		[ProtoMember(4, IsRequired = true, Name=@"nLeftCount", DataFormat = DataFormat.TwosComplement)]
		public int nLeftCount
		{
			get { return _nLeftCount; }
			set { _nLeftCount = value; }
		}

		private int _nMoneyType;
		[ProtoMember(5, IsRequired = true, Name=@"nMoneyType", DataFormat = DataFormat.TwosComplement)]
		public int nMoneyType
		{
			get { return _nMoneyType; }
			set { _nMoneyType = value; }
		}

		private int _nPrice;
		[ProtoMember(6, IsRequired = true, Name=@"nPrice", DataFormat = DataFormat.TwosComplement)]
		public int nPrice
		{
			get { return _nPrice; }
			set { _nPrice = value; }
		}

		private int _nShopId;
		[ProtoMember(7, IsRequired = true, Name=@"nShopId", DataFormat = DataFormat.TwosComplement)]
		public int nShopId
		{
			get { return _nShopId; }
			set { _nShopId = value; }
		}

		private string _strItemName;
		[ProtoMember(8, IsRequired = true, Name=@"strItemName", DataFormat = DataFormat.Default)]
		public string strItemName
		{
			get { return _strItemName; }
			set { _strItemName = value; }
		}

		private int _nBuyState;
		[ProtoMember(9, IsRequired = true, Name=@"nBuyState", DataFormat = DataFormat.TwosComplement)]
		public int nBuyState
		{
			get { return _nBuyState; }
			set { _nBuyState = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sRankInfo

	// Desc	:单个排行榜

	[Serializable, ProtoContract(Name=@"sRankInfo")]
	public partial class sRankInfo : IExtensible
	{
		
		/// <summary>
		/// This rank entry pairs a number and two required strings with its own list of sActAward
		/// rewards, independent of the grade rewards in sActGradeInfo.
		/// </summary>
		private int _nRankNum;
		[ProtoMember(1, IsRequired = true, Name=@"nRankNum", DataFormat = DataFormat.TwosComplement)]
		public int nRankNum
		{
			get { return _nRankNum; }
			set { _nRankNum = value; }
		}

		private string _strRankDesc;
		[ProtoMember(2, IsRequired = true, Name=@"strRankDesc", DataFormat = DataFormat.Default)]
		public string strRankDesc
		{
			get { return _strRankDesc; }
			set { _strRankDesc = value; }
		}

		private string _strRankName;
		[ProtoMember(3, IsRequired = true, Name=@"strRankName", DataFormat = DataFormat.Default)]
		public string strRankName
		{
			get { return _strRankName; }
			set { _strRankName = value; }
		}

		/// <summary>
		/// This readonly list is never null; an empty rank reward list writes no tag 4 at all, and
		/// decoding appends each received sActAward in order.
		/// </summary>
		private readonly List<sActAward> _awardlist = new List<sActAward>();
		[ProtoMember(4, Name=@"awardlist", DataFormat = DataFormat.Default)]
		public List<sActAward> awardlist
		{
				get { return _awardlist; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sLuckInfo

	// Desc	:获取道具奖省份

	[Serializable, ProtoContract(Name=@"sLuckInfo")]
	public partial class sLuckInfo : IExtensible
	{
		
		/// <summary>
		/// Tags 1 to 3 match sActAward in number and type, so sActAward can decode these bytes. Tag
		/// 4, nPosId, then goes into that object's extension holder instead of a property.
		/// </summary>
		private int _nItemId;
		[ProtoMember(1, IsRequired = true, Name=@"nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}

		private int _nCount;
		[ProtoMember(2, IsRequired = true, Name=@"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		private int _nBind;
		[ProtoMember(3, IsRequired = true, Name=@"nBind", DataFormat = DataFormat.TwosComplement)]
		public int nBind
		{
			get { return _nBind; }
			set { _nBind = value; }
		}

		private int _nPosId;
		[ProtoMember(4, IsRequired = true, Name=@"nPosId", DataFormat = DataFormat.TwosComplement)]
		public int nPosId
		{
			get { return _nPosId; }
			set { _nPosId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: sAwardRecord

	// Desc	:奖励记录

	[Serializable, ProtoContract(Name=@"sAwardRecord")]
	public partial class sAwardRecord : IExtensible
	{
		
		/// <summary>
		/// The field order differs from the item structs above: tag 1 here is a string, not an int.
		/// Decoding these bytes as sActAward or sLuckInfo would therefore meet a mismatched wire
		/// type.
		/// </summary>
		private string _strPlayerName;
		[ProtoMember(1, IsRequired = true, Name=@"strPlayerName", DataFormat = DataFormat.Default)]
		public string strPlayerName
		{
			get { return _strPlayerName; }
			set { _strPlayerName = value; }
		}

		private int _nItemID;
		[ProtoMember(2, IsRequired = true, Name=@"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private string _strItemName;
		[ProtoMember(3, IsRequired = true, Name=@"strItemName", DataFormat = DataFormat.Default)]
		public string strItemName
		{
			get { return _strItemName; }
			set { _strItemName = value; }
		}

		private int _nCount;
		[ProtoMember(4, IsRequired = true, Name=@"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: Msg_S_C_Send_Act_Title_Info

	[Serializable, ProtoContract(Name=@"Msg_S_C_Send_Act_Title_Info")]
	public partial class Msg_S_C_Send_Act_Title_Info : IExtensible
	{
		
		/// <summary>
		/// This is the list of activity titles; it is readonly and never null. Each
		/// sWonderfulActInfo is written length-prefixed under tag 1, and an empty list sends a
		/// message with no fields.
		/// </summary>
		private readonly List<sWonderfulActInfo> _titlelist = new List<sWonderfulActInfo>();
		[ProtoMember(1, Name=@"titlelist", DataFormat = DataFormat.Default)]
		public List<sWonderfulActInfo> titlelist
		{
				get { return _titlelist; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
