/*
 * Tower view message with six required integers followed by two lists of sItemList.
 * TowerSystem.Resp_Floor deserializes it from a stream and, when the result is not null, copies
 * only nTongTianTaCengShu into TowerSystem.Floor; the other fields are not read there.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TongTianTa_View
	// Desc		: 通天塔信息

	[Serializable, ProtoContract(Name = @"Msg_S_C_TongTianTa_View")]
	public partial class Msg_S_C_TongTianTa_View : IExtensible
	{
		private int _nTongTianTaCengShu;
		/// <summary>
		/// This is field 1, the value Resp_Floor keeps; because it is required, a floor of 0 still
		/// arrives as 0x08 0x00 rather than being absent.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nTongTianTaCengShu", DataFormat = DataFormat.TwosComplement)]
		public int nTongTianTaCengShu
		{
			get { return _nTongTianTaCengShu; }
			set { _nTongTianTaCengShu = value; }
		}

		private int _nSelfRank;
		[ProtoMember(2, IsRequired = true, Name = @"nSelfRank", DataFormat = DataFormat.TwosComplement)]
		public int nSelfRank
		{
			get { return _nSelfRank; }
			set { _nSelfRank = value; }
		}

		private int _nNeedCombat;
		/// <summary>
		/// Field 3 is a plain varint, so a large value such as 1000000 takes three bytes after the
		/// tag 0x18.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"nNeedCombat", DataFormat = DataFormat.TwosComplement)]
		public int nNeedCombat
		{
			get { return _nNeedCombat; }
			set { _nNeedCombat = value; }
		}

		private int _nFreeSaoDangTimes;
		[ProtoMember(4, IsRequired = true, Name = @"nFreeSaoDangTimes", DataFormat = DataFormat.TwosComplement)]
		public int nFreeSaoDangTimes
		{
			get { return _nFreeSaoDangTimes; }
			set { _nFreeSaoDangTimes = value; }
		}

		private int _nType;
		[ProtoMember(5, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}

		private int _nUnlockFloor;
		[ProtoMember(6, IsRequired = true, Name = @"nUnlockFloor", DataFormat = DataFormat.TwosComplement)]
		public int nUnlockFloor
		{
			get { return _nUnlockFloor; }
			set { _nUnlockFloor = value; }
		}

		private readonly List<sItemList> _listItem_a = new List<sItemList>();
		/// <summary>
		/// listItem_a is field 7 (tag 0x3A per entry) and listItem_b is field 8 (tag 0x42); both
		/// use the sItemList type of Msg_S_C_TongTianTaSuccessChallenge.listItem, and each stays
		/// empty when absent.
		/// </summary>
		[ProtoMember(7, Name = @"listItem_a", DataFormat = DataFormat.Default)]
		public List<sItemList> listItem_a
		{
			get { return _listItem_a; }
		}

		private readonly List<sItemList> _listItem_b = new List<sItemList>();
		[ProtoMember(8, Name = @"listItem_b", DataFormat = DataFormat.Default)]
		public List<sItemList> listItem_b
		{
			get { return _listItem_b; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
