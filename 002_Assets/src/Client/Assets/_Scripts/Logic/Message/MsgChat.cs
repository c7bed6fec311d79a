/*
 * Defines two protobuf-net message contracts that nest one inside the other.
 * Msg_S_C_CPlus_Common_Chat_Item has a string, sixteen required int fields (tags 3 to 18) and a
 * repeated list of sChatItemInfo. Each sChatItemInfo has three required ints, two lists of
 * sChatItemBaseInfo and one optional int. The encoding depends only on the tag numbers and data
 * formats, not on property names or the order of declaration. Lists are filled in place when a
 * message is decoded, and fields with undeclared tags are kept in the extension object so they
 * survive a decode and re-encode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using Common;
using ProtoBuf;

namespace CPlusCommonMsg
{
    /// <summary>
    /// Tag 1 is the nested list and tag 2 the string. Tags 3 to 18 are plain ints, each written
    /// even when it is zero because every one is marked IsRequired.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_CPlus_Common_Chat_Item")]
    public class Msg_S_C_CPlus_Common_Chat_Item : IExtensible
    {
        /// <summary>
        /// The list is readonly and has no setter, so the decoder appends into this instance.
        /// Callers add or clear items rather than replace the list. An empty list puts nothing on
        /// the wire.
        /// </summary>
        private readonly List<sChatItemInfo> _extraInfoList = new List<sChatItemInfo>();

        private string _strName;
        private int _nItemTypeID;
        private int _nItemLevel;
        private int _nLuck;
        private int _nDuraMax;
        private int _nDuration;
        private int _nItemFlags;
        private int _nAddAC;
        private int _nAddMAC;
        private int _nAddDC;
        private int _nAddMC;
        private int _nAddSC2;
        private int _nProtect;
        private int _nAddHp;
        private int _nAddMp;
        private int _nPower;
        private int _nQuality;
        /// <summary>
        /// Starts as null. The decoder fills it only when a message holds tags this class does not
        /// declare.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Each element is encoded as its own length-prefixed sChatItemInfo message under tag 1.
        /// </summary>
        [ProtoMember(1, DataFormat = DataFormat.Default, Name = @"extraInfoList")]
        public List<sChatItemInfo> extraInfoList
        {
            get { return _extraInfoList; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strName")]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }

        /// <summary>
        /// TwosComplement writes the int as a plain varint: 5 takes one byte, but any negative
        /// value takes ten. Changing this format or the tag breaks compatibility with
        /// already-encoded data.
        /// </summary>
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nItemTypeID")]
        public int nItemTypeID
        {
            get { return _nItemTypeID; }
            set { _nItemTypeID = value; }
        }

        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nItemLevel")]
        public int nItemLevel
        {
            get { return _nItemLevel; }
            set { _nItemLevel = value; }
        }

        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nLuck")]
        public int nLuck
        {
            get { return _nLuck; }
            set { _nLuck = value; }
        }

        [ProtoMember(6, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nDuraMax")]
        public int nDuraMax
        {
            get { return _nDuraMax; }
            set { _nDuraMax = value; }
        }

        [ProtoMember(7, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nDuration")]
        public int nDuration
        {
            get { return _nDuration; }
            set { _nDuration = value; }
        }

        [ProtoMember(8, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nItemFlags")]
        public int nItemFlags
        {
            get { return _nItemFlags; }
            set { _nItemFlags = value; }
        }

        [ProtoMember(9, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nAddAC")]
        public int nAddAC
        {
            get { return _nAddAC; }
            set { _nAddAC = value; }
        }

        [ProtoMember(10, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nAddMAC")]
        public int nAddMAC
        {
            get { return _nAddMAC; }
            set { _nAddMAC = value; }
        }

        [ProtoMember(11, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nAddDC")]
        public int nAddDC
        {
            get { return _nAddDC; }
            set { _nAddDC = value; }
        }

        [ProtoMember(12, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nAddMC")]
        public int nAddMC
        {
            get { return _nAddMC; }
            set { _nAddMC = value; }
        }

        [ProtoMember(13, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nAddSC2")]
        public int nAddSC2
        {
            get { return _nAddSC2; }
            set { _nAddSC2 = value; }
        }

        [ProtoMember(14, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nProtect")]
        public int nProtect
        {
            get { return _nProtect; }
            set { _nProtect = value; }
        }

        [ProtoMember(15, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nAddHp")]
        public int nAddHp
        {
            get { return _nAddHp; }
            set { _nAddHp = value; }
        }

        [ProtoMember(16, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nAddMp")]
        public int nAddMp
        {
            get { return _nAddMp; }
            set { _nAddMp = value; }
        }

        [ProtoMember(17, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nPower")]
        public int nPower
        {
            get { return _nPower; }
            set { _nPower = value; }
        }

        [ProtoMember(18, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nQuality")]
        public int nQuality
        {
            get { return _nQuality; }
            set { _nQuality = value; }
        }

        /// <summary>
        /// Passes the backing field by ref so that Extensible can create the extension object only
        /// when createIfMissing is true and it is still null; otherwise it returns the current
        /// value, which may be null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of extraInfoList. The two lists use tags 4 and 5 and are decoded in place just
    /// like the parent's list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sChatItemInfo")]
    public class sChatItemInfo : IExtensible
    {
        private readonly List<sChatItemBaseInfo> _curLvInfo = new List<sChatItemBaseInfo>();
        private readonly List<sChatItemBaseInfo> _nextLvInfo = new List<sChatItemBaseInfo>();

        private int _nType;
        private int _nCurLevel;
        private int _nMaxLevel;
        /// <summary>
        /// Nullable so that "not set" can be told apart from an explicit 0. This is what lets tag 6
        /// be left off the wire.
        /// </summary>
        private int? _nParam1;

        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nType")]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nCurLevel")]
        public int nCurLevel
        {
            get { return _nCurLevel; }
            set { _nCurLevel = value; }
        }

        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nMaxLevel")]
        public int nMaxLevel
        {
            get { return _nMaxLevel; }
            set { _nMaxLevel = value; }
        }

        /// <summary>
        /// curLvInfo and nextLvInfo share the element type but have separate tags, so items never
        /// move between them when encoded or decoded.
        /// </summary>
        [ProtoMember(4, DataFormat = DataFormat.Default, Name = @"curLvInfo")]
        public List<sChatItemBaseInfo> curLvInfo
        {
            get { return _curLvInfo; }
        }

        [ProtoMember(5, DataFormat = DataFormat.Default, Name = @"nextLvInfo")]
        public List<sChatItemBaseInfo> nextLvInfo
        {
            get { return _nextLvInfo; }
        }

        /// <summary>
        /// Reading an unset value returns 0. Any assignment, even of 0, marks the field as
        /// specified, so it will then be encoded.
        /// </summary>
        [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement, Name = @"nParam1")]
        public int nParam1
        {
            get { return _nParam1 ?? default(int); }
            set { _nParam1 = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public bool nParam1Specified
        {
            get { return _nParam1 != null; }
            set
            {
                // The value changes only when the request differs from the current state. Null
                // with true becomes 0. Holding 7, false becomes null. Holding 7, true keeps 7.
                // Null with false stays null.
                if (value == (_nParam1 == null))
                    _nParam1 = value ? nParam1 : (int?)null;
            }
        }

        /// <summary>
        /// protobuf-net looks for this naming pattern and skips tag 6 when it returns false.
        /// </summary>
        private bool ShouldSerializenParam1()
        {
            return nParam1Specified;
        }

        /// <summary>
        /// Setting the field to unspecified clears it back to null, so the next encode leaves tag 6
        /// out.
        /// </summary>
        private void ResetnParam1()
        {
            nParam1Specified = false;
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
