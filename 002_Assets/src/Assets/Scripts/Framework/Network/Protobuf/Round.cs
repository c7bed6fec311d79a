/*
 * Declares protobuf-net message contracts in the Round namespace, which map C# properties to
 * numbered protobuf fields for the network layer. sRoundAttr is not sent alone here:
 * Msg_S_C_RoundInfo and Msg_S_C_RoundAttr each embed it at tag 3 as a nested message.
 * Msg_C_S_RoundAttr carries only nRoad and nFloor at tags 1 and 2. Msg_S_C_RoundAttr repeats those
 * two tags and adds the embedded attributes and nNeedCultivation. Each class keeps an extension
 * store, so fields with tags it does not declare can survive a read-then-write.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using System;

namespace Round
{
	[global::ProtoBuf.ProtoContract(Name=@"sRoundAttr")]
	[global::System.Serializable]
	public partial class sRoundAttr : pb::IExtensible
	{
		/// <summary>
		/// The serializer builds the message through this parameterless constructor and then
		/// assigns members; until then strings and the nested message are null and numbers are
		/// zero.
		/// </summary>
		public sRoundAttr() {}
		
		private string _strPhysicAttack;
		/// <summary>
		/// The wire identity is tag 1, not the property name, so renaming the property keeps the
		/// format, but changing the tag breaks existing peers. IsRequired makes protobuf-net write
		/// the member even when it holds its default.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strPhysicAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strPhysicAttack
		{
			get { return _strPhysicAttack; }
			set { _strPhysicAttack = value; }
		}
		private string _strMagicAttack;
		/// <summary>
		/// The attribute values travel as length-delimited UTF-8 strings, not numbers, so any
		/// numeric meaning must come from parsing on the receiving side.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strMagicAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strMagicAttack
		{
			get { return _strMagicAttack; }
			set { _strMagicAttack = value; }
		}
		private string _strDaoistAttack;
		/// <summary>
		/// Tag 3 of sRoundAttr; its tags are numbered independently of the tags in the messages
		/// that embed it.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strDaoistAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strDaoistAttack
		{
			get { return _strDaoistAttack; }
			set { _strDaoistAttack = value; }
		}
		private string _strNeiGong;
		/// <summary>
		/// Tag 4 is the last declared tag of sRoundAttr; any higher tag read from the wire goes to
		/// the extension store.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strNeiGong", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strNeiGong
		{
			get { return _strNeiGong; }
			set { _strNeiGong = value; }
		}
		/// <summary>
		/// Holds undeclared fields read from the wire so they can be written back out; stays null
		/// until something asks for it with createIfMissing set.
		/// </summary>
		private pb::IExtension extensionObject;

		/// <summary>
		/// Passes the field by ref so the helper can create and store the extension object on first
		/// request when createIfMissing is true; with false it returns the current value, which may
		/// be null.
		/// </summary>
		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_RoundInfo")]
	[global::System.Serializable]
	public partial class Msg_S_C_RoundInfo : pb::IExtensible
	{
		public Msg_S_C_RoundInfo() {}
		
		private int _nCurRoad;
		/// <summary>
		/// TwosComplement writes a plain varint, so small non-negative values take one byte but any
		/// negative int takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCurRoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurRoad
		{
			get { return _nCurRoad; }
			set { _nCurRoad = value; }
		}
		private int _nCurFloor;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nCurFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurFloor
		{
			get { return _nCurFloor; }
			set { _nCurFloor = value; }
		}
		private Round.sRoundAttr _curRoundAttr;
		/// <summary>
		/// Written as a length-delimited embedded sRoundAttr; its fields get their own tags 1 to 4
		/// inside that block.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curRoundAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Round.sRoundAttr curRoundAttr
		{
			get { return _curRoundAttr; }
			set { _curRoundAttr = value; }
		}
		private int _nNeedCultivation;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNeedCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNeedCultivation
		{
			get { return _nNeedCultivation; }
			set { _nNeedCultivation = value; }
		}
		private long _nHadCultivation;
		/// <summary>
		/// The only 64-bit field in the file; readers must keep it as long, because values above
		/// int range do not fit the int-typed nNeedCultivation at tag 4.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nHadCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long nHadCultivation
		{
			get { return _nHadCultivation; }
			set { _nHadCultivation = value; }
		}
		private int _nCurLevel;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nCurLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurLevel
		{
			get { return _nCurLevel; }
			set { _nCurLevel = value; }
		}
		private int _nAfterLevel;
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nAfterLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nAfterLevel
		{
			get { return _nAfterLevel; }
			set { _nAfterLevel = value; }
		}
		private int _nCanGetCultivation;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nCanGetCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCanGetCultivation
		{
			get { return _nCanGetCultivation; }
			set { _nCanGetCultivation = value; }
		}
		private int _nExchangePrice;
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nExchangePrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nExchangePrice
		{
			get { return _nExchangePrice; }
			set { _nExchangePrice = value; }
		}
		private int _nCanExchangeLevel;
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nCanExchangeLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCanExchangeLevel
		{
			get { return _nCanExchangeLevel; }
			set { _nCanExchangeLevel = value; }
		}
		private int _nFullRoadFloor;
		/// <summary>
		/// Tag 11 is the highest declared here; tags 1 to 11 are all used, so a new field needs tag
		/// 12 or above.
		/// </summary>
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"nFullRoadFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nFullRoadFloor
		{
			get { return _nFullRoadFloor; }
			set { _nFullRoadFloor = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_RoundSuccess")]
	[global::System.Serializable]
	public partial class Msg_S_C_RoundSuccess : pb::IExtensible
	{
		public Msg_S_C_RoundSuccess() {}
		
		private int _nCurRoad;
		/// <summary>
		/// Uses the same tags and names for road and floor as Msg_S_C_RoundInfo, so both messages
		/// carry those two values with identical encoding.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCurRoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurRoad
		{
			get { return _nCurRoad; }
			set { _nCurRoad = value; }
		}
		private int _nCurFloor;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nCurFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurFloor
		{
			get { return _nCurFloor; }
			set { _nCurFloor = value; }
		}
		private int _nPlayEffect;
		/// <summary>
		/// Declared int, so any integer travels, not just 0 or 1; a value of 0 is still written
		/// because the member is required.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nPlayEffect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPlayEffect
		{
			get { return _nPlayEffect; }
			set { _nPlayEffect = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_RoundAttr")]
	[global::System.Serializable]
	public partial class Msg_C_S_RoundAttr : pb::IExtensible
	{
		public Msg_C_S_RoundAttr() {}
		
		private int _nRoad;
		/// <summary>
		/// The request carries only these two numbers; the reply type Msg_S_C_RoundAttr reuses tags
		/// 1 and 2 for them.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nRoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nRoad
		{
			get { return _nRoad; }
			set { _nRoad = value; }
		}
		private int _nFloor;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nFloor
		{
			get { return _nFloor; }
			set { _nFloor = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_RoundAttr")]
	[global::System.Serializable]
	public partial class Msg_S_C_RoundAttr : pb::IExtensible
	{
		public Msg_S_C_RoundAttr() {}
		
		private int _nRoad;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nRoad", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nRoad
		{
			get { return _nRoad; }
			set { _nRoad = value; }
		}
		private int _nFloor;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nFloor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nFloor
		{
			get { return _nFloor; }
			set { _nFloor = value; }
		}
		private Round.sRoundAttr _curRoundAttr;
		/// <summary>
		/// Same embedded type and tag as in Msg_S_C_RoundInfo; this message omits that one's level,
		/// exchange and other fields.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curRoundAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public Round.sRoundAttr curRoundAttr
		{
			get { return _curRoundAttr; }
			set { _curRoundAttr = value; }
		}
		private int _nNeedCultivation;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNeedCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNeedCultivation
		{
			get { return _nNeedCultivation; }
			set { _nNeedCultivation = value; }
		}
		private pb::IExtension extensionObject;

		pb::IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
		{ return pb::Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}

#endregion

#pragma warning restore 1591, 0612, 3021
