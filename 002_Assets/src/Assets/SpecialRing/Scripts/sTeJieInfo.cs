/*
 * A protobuf-net message for one TeJie entry: its type, name, current and max level, two flags, a
 * buff id, nMaterials with nMaterials_num, a description, a repeated sAttInfo list and one
 * optional sTeJieBuffInfo. Msg_S_C_TeJie_Info wraps a single entry and Msg_S_C_TeJie_SYS_Info a
 * list of them, and RingDetail has matching fields for the panel. Tags 1 to 10 are required
 * scalars and strings, tag 11 is the repeated list, and tag 12 is the only optional member.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sTeJieInfo
	// Desc		: 特戒

	[Serializable, ProtoContract(Name = @"sTeJieInfo")]
	public partial class sTeJieInfo : IExtensible
	{
		private int _nType;
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}

		private string _strName;
		[ProtoMember(2, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get { return _strName; }
			set { _strName = value; }
		}

		private int _nCurLevel;
		[ProtoMember(3, IsRequired = true, Name = @"nCurLevel", DataFormat = DataFormat.TwosComplement)]
		public int nCurLevel
		{
			get { return _nCurLevel; }
			set { _nCurLevel = value; }
		}

		private int _nMaxlevel;
		/// <summary>
		/// nCurLevel and nMaxlevel are independent required ints taken as received; the class does
		/// not keep the current level at or below the max.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"nMaxlevel", DataFormat = DataFormat.TwosComplement)]
		public int nMaxlevel
		{
			get { return _nMaxlevel; }
			set { _nMaxlevel = value; }
		}

		private bool _bAF;
		/// <summary>
		/// bAF and bRedPoint are required bools, each written as a single varint byte, 0 or 1, even
		/// when false.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"bAF", DataFormat = DataFormat.Default)]
		public bool bAF
		{
			get { return _bAF; }
			set { _bAF = value; }
		}

		private bool _bRedPoint;
		[ProtoMember(6, IsRequired = true, Name = @"bRedPoint", DataFormat = DataFormat.Default)]
		public bool bRedPoint
		{
			get { return _bRedPoint; }
			set { _bRedPoint = value; }
		}

		private int _nBuffID;
		[ProtoMember(7, IsRequired = true, Name = @"nBuffID", DataFormat = DataFormat.TwosComplement)]
		public int nBuffID
		{
			get { return _nBuffID; }
			set { _nBuffID = value; }
		}

		private int _nMaterials;
		[ProtoMember(8, IsRequired = true, Name = @"nMaterials", DataFormat = DataFormat.TwosComplement)]
		public int nMaterials
		{
			get { return _nMaterials; }
			set { _nMaterials = value; }
		}

		private int _nMaterials_num;
		[ProtoMember(9, IsRequired = true, Name = @"nMaterials_num", DataFormat = DataFormat.TwosComplement)]
		public int nMaterials_num
		{
			get { return _nMaterials_num; }
			set { _nMaterials_num = value; }
		}

		private string _strDes;
		[ProtoMember(10, IsRequired = true, Name = @"strDes", DataFormat = DataFormat.Default)]
		public string strDes
		{
			get { return _strDes; }
			set { _strDes = value; }
		}

		private readonly List<sAttInfo> _listAttr = new List<sAttInfo>();
		/// <summary>
		/// Getter-only list: decoding appends each sAttInfo, so an entry with no attribute rows
		/// yields an empty list, never null.
		/// </summary>
		[ProtoMember(11, Name = @"listAttr", DataFormat = DataFormat.Default)]
		public List<sAttInfo> listAttr
		{
			get { return _listAttr; }
		}

		private sTeJieBuffInfo _listBuffInfo = null;
		/// <summary>
		/// A single optional message despite its list-like name: when tag 12 is absent it stays
		/// null, so check it before reading its strings.
		/// </summary>
		[ProtoMember(12, IsRequired = false, Name = @"listBuffInfo", DataFormat = DataFormat.Default)]
		public sTeJieBuffInfo listBuffInfo
		{
			get { return _listBuffInfo; }
			set { _listBuffInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
