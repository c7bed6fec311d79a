/*
 * Declares fourteen protobuf-net contracts that form small trees. The Msg_C_S_ types carry only
 * one or two required int fields. The Msg_S_C_ types hold lists of s-prefixed records, and three
 * of those records in turn hold lists of sActAward, so a change to sActAward reaches all three.
 * Each list is a get-only property that the object creates itself, and decoding fills it in place.
 * Only sActAward has an optional field, and every class keeps unknown fields in an extension
 * store.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
namespace OpenServerActPacketMsg
{
	/// <summary>
	/// Because required fields are always written, an instance with nActId left at 0 still encodes
	/// as two bytes: the field 1 tag and a zero varint.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_C_S_Activities_Info")]
	public class Msg_C_S_Activities_Info : IExtensible
	{
		private int _nActId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nActId")]
		public int nActId
		{
			get
			{
				return this._nActId;
			}
			set
			{
				this._nActId = value;
			}
		}

		/// <summary>
		/// Extensible.GetExtensionObject allocates this store lazily when protobuf-net meets an
		/// unknown field, and its contents are written back on encode.
		/// </summary>
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Both required ints are written on every encode, field 1 first and then field 2.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_C_S_Activities_LingQu")]
	public class Msg_C_S_Activities_LingQu : IExtensible
	{
		private int _nActId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nActId")]
		public int nActId
		{
			get
			{
				return this._nActId;
			}
			set
			{
				this._nActId = value;
			}
		}

		private int _nIndex;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nIndex")]
		public int nIndex
		{
			get
			{
				return this._nIndex;
			}
			set
			{
				this._nIndex = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// As an element of listTitle, each instance is encoded as a separate nested message under
	/// field 1 of the parent.
	/// </summary>
	[Serializable, ProtoContract(Name="sTitleInfo")]
	public class sTitleInfo : IExtensible
	{
		private int _nActId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nActId")]
		public int nActId
		{
			get
			{
				return this._nActId;
			}
			set
			{
				this._nActId = value;
			}
		}

		private string _strTitle;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="strTitle")]
		public string strTitle
		{
			get
			{
				return this._strTitle;
			}
			set
			{
				this._strTitle = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_S_C_Activities_Title")]
	public class Msg_S_C_Activities_Title : IExtensible
	{
		/// <summary>
		/// Decoding into an existing instance appends titles after any already present, so reusing
		/// an instance without calling Clear() keeps old titles ahead of the new ones.
		/// </summary>
		private readonly List<sTitleInfo> _listTitle = new List<sTitleInfo>();

		[ProtoMember(1, DataFormat=DataFormat.Default, Name="listTitle")]
		public List<sTitleInfo> listTitle
		{
			get
			{
				return this._listTitle;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// This award record is the element type of three lists in this namespace. Fields 1 to 3 are
	/// required, and field 4 is optional and tracked through a nullable.
	/// </summary>
	[Serializable, ProtoContract(Name="sActAward")]
	public class sActAward : IExtensible
	{
		private int _nId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nId")]
		public int nId
		{
			get
			{
				return this._nId;
			}
			set
			{
				this._nId = value;
			}
		}

		private int _nNum;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nNum")]
		public int nNum
		{
			get
			{
				return this._nNum;
			}
			set
			{
				this._nNum = value;
			}
		}

		private int _nBind;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nBind")]
		public int nBind
		{
			get
			{
				return this._nBind;
			}
			set
			{
				this._nBind = value;
			}
		}

		/// <summary>
		/// Null marks field 4 as absent. The getter hides this by returning 0, so only
		/// nExtraKeySpecified tells an absent key from a key sent as 0.
		/// </summary>
		private int ? _nExtraKey;
		[ProtoMember(4, IsRequired=false, DataFormat=DataFormat.TwosComplement, Name="nExtraKey")]
		public int nExtraKey
		{
			get
			{
				int ? extraKey = this._nExtraKey;
				return (!extraKey.HasValue) ? 0 : extraKey.GetValueOrDefault();
			}
			set
			{
				// Any assignment, including 0, marks the key as present, so it is then written on
				// encode.
				this._nExtraKey = new int ? (value);
			}
		}

		/// <summary>
		/// The setter acts only on a change of state. Setting true on an absent key stores the
		/// getter's current value, 0. Setting false on a present key discards it. Setting true when
		/// present, or false when absent, leaves the key as it is.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool nExtraKeySpecified
		{
			get
			{
				return this._nExtraKey != null;
			}
			set
			{
				bool flag = value == (this._nExtraKey == null);
				if (flag)
				{
					this._nExtraKey = (value ? new int ? (this.nExtraKey) : default(int ? ));
				}
			}
		}

		/// <summary>
		/// protobuf-net calls this by name on each encode, so field 4 is left out whenever
		/// _nExtraKey is null.
		/// </summary>
		private bool ShouldSerializenExtraKey()
		{
			return this.nExtraKeySpecified;
		}

		/// <summary>
		/// Matched by name under the ShouldSerialize/Reset convention of System.ComponentModel,
		/// this returns the key to its absent state.
		/// </summary>
		private void ResetnExtraKey()
		{
			this.nExtraKeySpecified = false;
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Has three required scalars and a nested award list at field 4. The awards sit two levels
	/// below the top message.
	/// </summary>
	[Serializable, ProtoContract(Name="sActMrlcInfo")]
	public class sActMrlcInfo : IExtensible
	{
		private int _nCount;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nCount")]
		public int nCount
		{
			get
			{
				return this._nCount;
			}
			set
			{
				this._nCount = value;
			}
		}

		private string _strButtonState;
		/// <summary>
		/// This is free text: nothing here restricts it to a fixed set of states.
		/// </summary>
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="strButtonState")]
		public string strButtonState
		{
			get
			{
				return this._strButtonState;
			}
			set
			{
				this._strButtonState = value;
			}
		}

		private int _nIndex;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nIndex")]
		public int nIndex
		{
			get
			{
				return this._nIndex;
			}
			set
			{
				this._nIndex = value;
			}
		}

		/// <summary>
		/// An empty list adds no bytes. Each award is its own nested record under field 4 of this
		/// entry.
		/// </summary>
		private readonly List<sActAward> _listAward = new List<sActAward>();
		[ProtoMember(4, DataFormat=DataFormat.Default, Name="listAward")]
		public List<sActAward> listAward
		{
			get
			{
				return this._listAward;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// This is the top message. Its listActInfo entries each carry their own award list, so one
	/// decode can build a three-level tree of objects.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_S_C_Activities_Mrlc_Info")]
	public class Msg_S_C_Activities_Mrlc_Info : IExtensible
	{
		private string _strActTime;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="strActTime")]
		public string strActTime
		{
			get
			{
				return this._strActTime;
			}
			set
			{
				this._strActTime = value;
			}
		}

		private bool _bCountDown;
		/// <summary>
		/// This required bool is written as a 0 or 1 varint, even when false.
		/// </summary>
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="bCountDown")]
		public bool bCountDown
		{
			get
			{
				return this._bCountDown;
			}
			set
			{
				this._bCountDown = value;
			}
		}

		private int _nCount;
		/// <summary>
		/// This count is not tied to listActInfo.Count anywhere here, so nCount 3 can arrive with
		/// any number of entries.
		/// </summary>
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nCount")]
		public int nCount
		{
			get
			{
				return this._nCount;
			}
			set
			{
				this._nCount = value;
			}
		}

		private readonly List<sActMrlcInfo> _listActInfo = new List<sActMrlcInfo>();
		[ProtoMember(4, DataFormat=DataFormat.Default, Name="listActInfo")]
		public List<sActMrlcInfo> listActInfo
		{
			get
			{
				return this._listActInfo;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// For the same nIndex this encodes to the same bytes as Msg_C_S_Activities_JsBoss_LingQu, so
	/// the message type must be known from outside the payload.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_C_S_Activities_Zklb_LingQu")]
	public class Msg_C_S_Activities_Zklb_LingQu : IExtensible
	{
		private int _nIndex;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nIndex")]
		public int nIndex
		{
			get
			{
				return this._nIndex;
			}
			set
			{
				this._nIndex = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Element of Msg_S_C_Activities_Zklb_Info.listActInfo, with strings at fields 2 to 4 and
	/// awards at field 5.
	/// </summary>
	[Serializable, ProtoContract(Name="sActZklbInfo")]
	public class sActZklbInfo : IExtensible
	{
		private int _nPrice;
		/// <summary>
		/// This is a plain varint: after the tag, 100 takes one byte and 300 takes two.
		/// </summary>
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nPrice")]
		public int nPrice
		{
			get
			{
				return this._nPrice;
			}
			set
			{
				this._nPrice = value;
			}
		}

		private string _str_name;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="str_name")]
		public string str_name
		{
			get
			{
				return this._str_name;
			}
			set
			{
				this._str_name = value;
			}
		}

		private string _strDes_small;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="strDes_small")]
		public string strDes_small
		{
			get
			{
				return this._strDes_small;
			}
			set
			{
				this._strDes_small = value;
			}
		}

		private string _strButtonState;
		[ProtoMember(4, IsRequired=true, DataFormat=DataFormat.Default, Name="strButtonState")]
		public string strButtonState
		{
			get
			{
				return this._strButtonState;
			}
			set
			{
				this._strButtonState = value;
			}
		}

		private readonly List<sActAward> _listAward = new List<sActAward>();
		[ProtoMember(5, DataFormat=DataFormat.Default, Name="listAward")]
		public List<sActAward> listAward
		{
			get
			{
				return this._listAward;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_S_C_Activities_Zklb_Info")]
	public class Msg_S_C_Activities_Zklb_Info : IExtensible
	{
		/// <summary>
		/// This is the message's only field, so with an empty list and no extension data the
		/// message encodes to zero bytes.
		/// </summary>
		private readonly List<sActZklbInfo> _listActInfo = new List<sActZklbInfo>();

		[ProtoMember(1, DataFormat=DataFormat.Default, Name="listActInfo")]
		public List<sActZklbInfo> listActInfo
		{
			get
			{
				return this._listActInfo;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_C_S_Activities_JsBoss_LingQu")]
	public class Msg_C_S_Activities_JsBoss_LingQu : IExtensible
	{
		private int _nIndex;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nIndex")]
		public int nIndex
		{
			get
			{
				return this._nIndex;
			}
			set
			{
				this._nIndex = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Has three required strings and no lists, and is used here as the element of
	/// sActJsBossType.listBossInfo.
	/// </summary>
	[Serializable, ProtoContract(Name="sActJsBossInfo")]
	public class sActJsBossInfo : IExtensible
	{
		private string _strName;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="strName")]
		public string strName
		{
			get
			{
				return this._strName;
			}
			set
			{
				this._strName = value;
			}
		}

		private string _strImage;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="strImage")]
		public string strImage
		{
			get
			{
				return this._strImage;
			}
			set
			{
				this._strImage = value;
			}
		}

		private string _strState;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="strState")]
		public string strState
		{
			get
			{
				return this._strState;
			}
			set
			{
				this._strState = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="sActJsBossType")]
	public class sActJsBossType : IExtensible
	{
		private string _strName;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="strName")]
		public string strName
		{
			get
			{
				return this._strName;
			}
			set
			{
				this._strName = value;
			}
		}

		private string _strButtonState;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="strButtonState")]
		public string strButtonState
		{
			get
			{
				return this._strButtonState;
			}
			set
			{
				this._strButtonState = value;
			}
		}

		private string _strClickUrl;
		/// <summary>
		/// This is kept as text like the other strings, and nothing here parses or checks it.
		/// </summary>
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="strClickUrl")]
		public string strClickUrl
		{
			get
			{
				return this._strClickUrl;
			}
			set
			{
				this._strClickUrl = value;
			}
		}

		/// <summary>
		/// Fields 4 and 5 are independent repeated fields. Decoding fills each list on its own, and
		/// their lengths need not match.
		/// </summary>
		private readonly List<sActJsBossInfo> _listBossInfo = new List<sActJsBossInfo>();
		[ProtoMember(4, DataFormat=DataFormat.Default, Name="listBossInfo")]
		public List<sActJsBossInfo> listBossInfo
		{
			get
			{
				return this._listBossInfo;
			}
		}

		private readonly List<sActAward> _listAward = new List<sActAward>();
		[ProtoMember(5, DataFormat=DataFormat.Default, Name="listAward")]
		public List<sActAward> listAward
		{
			get
			{
				return this._listAward;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// This is the top message: three required scalars, then listBossType, whose entries each hold
	/// two further lists.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_S_C_Activities_JsBoss_Info")]
	public class Msg_S_C_Activities_JsBoss_Info : IExtensible
	{
		private bool _bCountDown;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="bCountDown")]
		public bool bCountDown
		{
			get
			{
				return this._bCountDown;
			}
			set
			{
				this._bCountDown = value;
			}
		}

		private string _strTime;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="strTime")]
		public string strTime
		{
			get
			{
				return this._strTime;
			}
			set
			{
				this._strTime = value;
			}
		}

		private string _strText;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="strText")]
		public string strText
		{
			get
			{
				return this._strText;
			}
			set
			{
				this._strText = value;
			}
		}

		/// <summary>
		/// After decoding, the count equals the number of field 4 records read, plus any entries
		/// left from earlier use of the same object.
		/// </summary>
		private readonly List<sActJsBossType> _listBossType = new List<sActJsBossType>();
		[ProtoMember(4, DataFormat=DataFormat.Default, Name="listBossType")]
		public List<sActJsBossType> listBossType
		{
			get
			{
				return this._listBossType;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
