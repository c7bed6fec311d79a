/*
 * A protobuf-net message of three required ints: nId (tag 1), nNum (tag 2) and nBind (tag 3);
 * RingTaskDetail.items holds lists of it.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sAwardInfo
	// Desc		: 任务奖励

	[Serializable, ProtoContract(Name = @"sAwardInfo")]
	public partial class sAwardInfo : IExtensible
	{
		private int _nId;
		[ProtoMember(1, IsRequired = true, Name = @"nId", DataFormat = DataFormat.TwosComplement)]
		public int nId
		{
			get { return _nId; }
			set { _nId = value; }
		}

		private int _nNum;
		[ProtoMember(2, IsRequired = true, Name = @"nNum", DataFormat = DataFormat.TwosComplement)]
		public int nNum
		{
			get { return _nNum; }
			set { _nNum = value; }
		}

		private int _nBind;
		/// <summary>
		/// nBind is an int, not a bool, so whatever value the peer sends, not only 0 or 1, reaches
		/// the reader unchanged.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"nBind", DataFormat = DataFormat.TwosComplement)]
		public int nBind
		{
			get { return _nBind; }
			set { _nBind = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
