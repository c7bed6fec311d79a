/*
 * A protobuf-net message for one boss entry: two strings, strName and strImage (tags 1 and 2), and
 * a bool, bKill (tag 3); RingTaskDetail.bossInfo keeps lists of it.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sBossInfo
	// Desc		: 任务BOSS

	[Serializable, ProtoContract(Name = @"sBossInfo")]
	public partial class sBossInfo : IExtensible
	{
		private string _strName;
		[ProtoMember(1, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get { return _strName; }
			set { _strName = value; }
		}

		private string _strImage;
		[ProtoMember(2, IsRequired = true, Name = @"strImage", DataFormat = DataFormat.Default)]
		public string strImage
		{
			get { return _strImage; }
			set { _strImage = value; }
		}

		private bool _bKill;
		/// <summary>
		/// The bool goes on the wire as a one-byte varint, 0 or 1; both string fields above start
		/// null until set or decoded.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"bKill", DataFormat = DataFormat.Default)]
		public bool bKill
		{
			get { return _bKill; }
			set { _bKill = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
