/*
 * A protobuf-net message of five required strings in tags 1 to 5: strName, strCurLvlDes,
 * strNextLvl, strNextLvlDes and strNeedLvl; sTeJieInfo carries one as its tag-12 member. Even the
 * level fields are strings, so their text reaches the reader exactly as sent, with no number
 * parsing here.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sTeJieBuffInfo
	// Desc		: 特戒技能

	[Serializable, ProtoContract(Name = @"sTeJieBuffInfo")]
	public partial class sTeJieBuffInfo : IExtensible
	{
		private string _strName;
		[ProtoMember(1, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get { return _strName; }
			set { _strName = value; }
		}

		private string _strCurLvlDes;
		[ProtoMember(2, IsRequired = true, Name = @"strCurLvlDes", DataFormat = DataFormat.Default)]
		public string strCurLvlDes
		{
			get { return _strCurLvlDes; }
			set { _strCurLvlDes = value; }
		}

		private string _strNextLvl;
		[ProtoMember(3, IsRequired = true, Name = @"strNextLvl", DataFormat = DataFormat.Default)]
		public string strNextLvl
		{
			get { return _strNextLvl; }
			set { _strNextLvl = value; }
		}

		private string _strNextLvlDes;
		[ProtoMember(4, IsRequired = true, Name = @"strNextLvlDes", DataFormat = DataFormat.Default)]
		public string strNextLvlDes
		{
			get { return _strNextLvlDes; }
			set { _strNextLvlDes = value; }
		}

		private string _strNeedLvl;
		/// <summary>
		/// Each backing field starts null; strings are length-prefixed UTF-8 on the wire, so an
		/// empty string still costs its tag byte and a zero length byte.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"strNeedLvl", DataFormat = DataFormat.Default)]
		public string strNeedLvl
		{
			get { return _strNeedLvl; }
			set { _strNeedLvl = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
