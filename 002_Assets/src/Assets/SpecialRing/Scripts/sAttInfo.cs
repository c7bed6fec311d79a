/*
 * A protobuf-net message of eleven required ints: nHp at tag 1, then five min/max pairs in tags 2
 * to 11 (DC, MC, SC, AC, MAC), each min on the even tag and its max on the next odd one. Every
 * field is written even when 0, and the class stores the values as given without comparing a min
 * with its max.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sAttInfo
	// Desc		: 特戒属性

	[Serializable, ProtoContract(Name = @"sAttInfo")]
	public partial class sAttInfo : IExtensible
	{
		private int _nHp;
		/// <summary>
		/// TwosComplement is an ordinary varint: 100 takes one byte, 300 takes two, and any
		/// negative value takes ten.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nHp", DataFormat = DataFormat.TwosComplement)]
		public int nHp
		{
			get { return _nHp; }
			set { _nHp = value; }
		}

		private int _nMinDC;
		/// <summary>
		/// The tag numbers are the wire contract with the peer: renumbering them would put decoded
		/// values into the wrong fields, so any added field needs a fresh tag after 11.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"nMinDC", DataFormat = DataFormat.TwosComplement)]
		public int nMinDC
		{
			get { return _nMinDC; }
			set { _nMinDC = value; }
		}

		private int _nMaxDC;
		[ProtoMember(3, IsRequired = true, Name = @"nMaxDC", DataFormat = DataFormat.TwosComplement)]
		public int nMaxDC
		{
			get { return _nMaxDC; }
			set { _nMaxDC = value; }
		}

		private int _nMinMC;
		[ProtoMember(4, IsRequired = true, Name = @"nMinMC", DataFormat = DataFormat.TwosComplement)]
		public int nMinMC
		{
			get { return _nMinMC; }
			set { _nMinMC = value; }
		}

		private int _nMaxMC;
		[ProtoMember(5, IsRequired = true, Name = @"nMaxMC", DataFormat = DataFormat.TwosComplement)]
		public int nMaxMC
		{
			get { return _nMaxMC; }
			set { _nMaxMC = value; }
		}

		private int _nMinSC;
		[ProtoMember(6, IsRequired = true, Name = @"nMinSC", DataFormat = DataFormat.TwosComplement)]
		public int nMinSC
		{
			get { return _nMinSC; }
			set { _nMinSC = value; }
		}

		private int _nMaxSC;
		[ProtoMember(7, IsRequired = true, Name = @"nMaxSC", DataFormat = DataFormat.TwosComplement)]
		public int nMaxSC
		{
			get { return _nMaxSC; }
			set { _nMaxSC = value; }
		}

		private int _nMinAC;
		[ProtoMember(8, IsRequired = true, Name = @"nMinAC", DataFormat = DataFormat.TwosComplement)]
		public int nMinAC
		{
			get { return _nMinAC; }
			set { _nMinAC = value; }
		}

		private int _nMaxAC;
		[ProtoMember(9, IsRequired = true, Name = @"nMaxAC", DataFormat = DataFormat.TwosComplement)]
		public int nMaxAC
		{
			get { return _nMaxAC; }
			set { _nMaxAC = value; }
		}

		private int _nMinMAC;
		[ProtoMember(10, IsRequired = true, Name = @"nMinMAC", DataFormat = DataFormat.TwosComplement)]
		public int nMinMAC
		{
			get { return _nMinMAC; }
			set { _nMinMAC = value; }
		}

		private int _nMaxMAC;
		[ProtoMember(11, IsRequired = true, Name = @"nMaxMAC", DataFormat = DataFormat.TwosComplement)]
		public int nMaxMAC
		{
			get { return _nMaxMAC; }
			set { _nMaxMAC = value; }
		}
		private IExtension extensionObject;
		/// <summary>
		/// The extension object holds fields whose tags this class lacks, so bytes with extra tags
		/// still decode and the unknown fields can be written back out.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
