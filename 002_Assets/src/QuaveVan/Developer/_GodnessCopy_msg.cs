/*
 * Defines protobuf-net contracts for one message family: entry info, award listing and claiming,
 * medal counts and purchases, summoning, and award updates. Each class is a flat set of tagged
 * fields with no behaviour of its own. Nesting happens only by composition, as when
 * Msg_S_C_GetAward carries a repeated list of sAwardData entries. Each class keeps tags it does
 * not declare in its own extension object, so they are not dropped. All fields are required except
 * the list fields and nStartOneKeyFinishVcoin, the only optional scalar, which uses a nullable
 * backing field plus Specified, ShouldSerialize and Reset members to track whether it was sent.
 */
namespace DefenseCattle
{
    /// <summary>
    /// Shares its contract name with DailyCopy.Msg_S_C_EnterInfo but has an unrelated field layout.
    /// The contract name is not written to the wire, so the type the caller deserializes into
    /// decides how the tags are interpreted.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_EnterInfo")]
    [global::System.Serializable]
    public class Msg_S_C_EnterInfo : global::ProtoBuf.IExtensible
    {

        private int _nAttack;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAttack
        {
            get { return _nAttack; }
            set { _nAttack = value; }
        }

        private int _nLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }

        private int _nLeftTimes;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLeftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTimes
        {
            get { return _nLeftTimes; }
            set { _nLeftTimes = value; }
        }

        /// <summary>
        /// Repeated string field on tag 4: each element is written as its own tag-4 entry, and the
        /// list stays empty rather than null when none arrive.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _lstStrDesc = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(4, Name = @"lstStrDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<string> lstStrDesc
        {
            get { return _lstStrDesc; }
        }

        private string _strCopyId;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"strCopyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCopyId
        {
            get { return _strCopyId; }
            set { _strCopyId = value; }
        }

        private int _nStartOneKeyFinishLevel;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nStartOneKeyFinishLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nStartOneKeyFinishLevel
        {
            get { return _nStartOneKeyFinishLevel; }
            set { _nStartOneKeyFinishLevel = value; }
        }

        /// <summary>
        /// The nullable backing field records whether optional tag 7 was present. Null means
        /// absent, while any int, including 0, means it was sent.
        /// </summary>
        private int? _nStartOneKeyFinishVcoin;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"nStartOneKeyFinishVcoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nStartOneKeyFinishVcoin
        {
            // An absent value reads as 0, so this property cannot tell an explicit 0 from a
            // missing field; use nStartOneKeyFinishVcoinSpecified for that.
            get { return _nStartOneKeyFinishVcoin ?? default(int); }
            set { _nStartOneKeyFinishVcoin = value; }
        }
        /// <summary>
        /// Presence flag, hidden from XmlSerializer and property grids, that reports whether tag 7
        /// holds a value.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nStartOneKeyFinishVcoinSpecified
        {
            get { return _nStartOneKeyFinishVcoin != null; }
            set
            {
                // Acts only when the requested state differs from the current one. Setting true
                // while the field is null stores nStartOneKeyFinishVcoin, which then reads 0, so
                // the field becomes present with value 0. Setting false while it holds 25 clears
                // it to null. Setting true when it already holds 25, or false when it is already
                // null, changes nothing.
                if (value == (_nStartOneKeyFinishVcoin == null))
                {
                    _nStartOneKeyFinishVcoin = value
                        ? nStartOneKeyFinishVcoin
                        : (int?)null;
                }
            }
        }
        /// <summary>
        /// Conditional-serialization hook found by naming convention: tag 7 is written only when a
        /// value is present, whereas the required fields are always written.
        /// </summary>
        private bool ShouldSerializenStartOneKeyFinishVcoin() { return nStartOneKeyFinishVcoinSpecified; }
        /// <summary>
        /// Reset hook found by the same convention; it clears the optional value back to absent,
        /// through the Specified setter, rather than to 0.
        /// </summary>
        private void ResetnStartOneKeyFinishVcoin() { nStartOneKeyFinishVcoinSpecified = false; }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference; the
        /// created object is cached in extensionObject and reused on later calls.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry of the award list in Msg_S_C_GetAward. All four fields are required, so each int
    /// is written inside the entry even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sAwardData")]
    [global::System.Serializable]
    public class sAwardData : global::ProtoBuf.IExtensible
    {

        private int _nMul;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nMul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMul
        {
            get { return _nMul; }
            set { _nMul = value; }
        }

        /// <summary>
        /// Strings use DataFormat.Default, which is length-prefixed UTF-8 on the wire.
        /// </summary>
        private string _strVal;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strVal", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strVal
        {
            get { return _strVal; }
            set { _strVal = value; }
        }

        private string _strGold;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strGold", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strGold
        {
            get { return _strGold; }
            set { _strGold = value; }
        }

        private int _nGold;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nGold
        {
            get { return _nGold; }
            set { _nGold = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Award result: three required ints followed by a repeated list of sAwardData on tag 4. An
    /// empty list writes nothing for tag 4.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_GetAward")]
    [global::System.Serializable]
    public class Msg_S_C_GetAward : global::ProtoBuf.IExtensible
    {

        private int _nType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        private int _nTotalVal;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nTotalVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nTotalVal
        {
            get { return _nTotalVal; }
            set { _nTotalVal = value; }
        }

        private int _nLostVal;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLostVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLostVal
        {
            get { return _nLostVal; }
            set { _nLostVal = value; }
        }

        /// <summary>
        /// Each entry is a nested sAwardData message written with a length prefix. The readonly
        /// list is filled in place during deserialization, so callers read it or add to it but
        /// never replace it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sAwardData> _lstAwardData = new global::System.Collections.Generic.List<sAwardData>();
        [global::ProtoBuf.ProtoMember(4, Name = @"lstAwardData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sAwardData> lstAwardData
        {
            get { return _lstAwardData; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Single-field message carrying nMul. The identically shaped DailyCopy.Msg_C_S_GetAward is a
    /// separate type: both produce the same bytes for the same value, but they are not
    /// interchangeable in C# code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_GetAward")]
    [global::System.Serializable]
    public class Msg_C_S_GetAward : global::ProtoBuf.IExtensible
    {

        private int _nMul;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nMul", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMul
        {
            get { return _nMul; }
            set { _nMul = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Eleven required ints on tags 1 to 11. Three general values come first, followed by four
    /// Array/Magic pairs (count, price, price type and item ID) on tags 4 to 11. Because every
    /// field is required, a default-constructed instance still serializes all eleven tags with
    /// value 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_EnterDefenseCattleRsp")]
    [global::System.Serializable]
    public class Msg_S_C_EnterDefenseCattleRsp : global::ProtoBuf.IExtensible
    {

        private int _nType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        private int _nVal;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nVal
        {
            get { return _nVal; }
            set { _nVal = value; }
        }

        private int _nMaxSummonCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nMaxSummonCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxSummonCount
        {
            get { return _nMaxSummonCount; }
            set { _nMaxSummonCount = value; }
        }

        private int _nArrayMedalCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nArrayMedalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nArrayMedalCount
        {
            get { return _nArrayMedalCount; }
            set { _nArrayMedalCount = value; }
        }

        private int _nMagicMedalCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nMagicMedalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMagicMedalCount
        {
            get { return _nMagicMedalCount; }
            set { _nMagicMedalCount = value; }
        }

        private int _nArrayMedalPrice;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nArrayMedalPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nArrayMedalPrice
        {
            get { return _nArrayMedalPrice; }
            set { _nArrayMedalPrice = value; }
        }

        private int _nMagicMedalPrice;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"nMagicMedalPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMagicMedalPrice
        {
            get { return _nMagicMedalPrice; }
            set { _nMagicMedalPrice = value; }
        }

        private int _nArrayMedalPriceType;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"nArrayMedalPriceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nArrayMedalPriceType
        {
            get { return _nArrayMedalPriceType; }
            set { _nArrayMedalPriceType = value; }
        }

        private int _nMagicMedalPriceType;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"nMagicMedalPriceType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMagicMedalPriceType
        {
            get { return _nMagicMedalPriceType; }
            set { _nMagicMedalPriceType = value; }
        }

        private int _nArrayItemID;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"nArrayItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nArrayItemID
        {
            get { return _nArrayItemID; }
            set { _nArrayItemID = value; }
        }

        private int _nMagicItemID;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"nMagicItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMagicItemID
        {
            get { return _nMagicItemID; }
            set { _nMagicItemID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reuses the nArrayMedalCount and nMagicMedalCount names from Msg_S_C_EnterDefenseCattleRsp,
    /// but on tags 1 and 2 instead of 4 and 5. Tags belong to each message, so matching names do
    /// not mean matching wire positions.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_MedalCountUpdate")]
    [global::System.Serializable]
    public class Msg_S_C_MedalCountUpdate : global::ProtoBuf.IExtensible
    {

        private int _nArrayMedalCount;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nArrayMedalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nArrayMedalCount
        {
            get { return _nArrayMedalCount; }
            set { _nArrayMedalCount = value; }
        }

        private int _nMagicMedalCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nMagicMedalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMagicMedalCount
        {
            get { return _nMagicMedalCount; }
            set { _nMagicMedalCount = value; }
        }

        /// <summary>
        /// Tag 3 here is nCutSummonCount, while tag 3 in Msg_S_C_EnterDefenseCattleRsp is
        /// nMaxSummonCount; the same tag number means different fields in different messages.
        /// </summary>
        private int _nCutSummonCount;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nCutSummonCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCutSummonCount
        {
            get { return _nCutSummonCount; }
            set { _nCutSummonCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two required ints, nType and nCount, so a count of 0 is still sent explicitly as tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_BuyMedal")]
    [global::System.Serializable]
    public class Msg_C_S_BuyMedal : global::ProtoBuf.IExtensible
    {

        private int _nType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        private int _nCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCount
        {
            get { return _nCount; }
            set { _nCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds only nType. Because that field is required, even a default instance serializes to a
    /// non-empty payload: tag 1 with value 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Summon")]
    [global::System.Serializable]
    public class Msg_C_S_Summon : global::ProtoBuf.IExtensible
    {

        private int _nType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Two required ints, nType on tag 1 and nVal on tag 2, the same tags as the fields of the same
    /// name in Msg_S_C_EnterDefenseCattleRsp. The two messages are told apart only by the type the
    /// caller deserializes into.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_CurAwardUpdate")]
    [global::System.Serializable]
    public class Msg_S_C_CurAwardUpdate : global::ProtoBuf.IExtensible
    {

        private int _nType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        private int _nVal;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nVal
        {
            get { return _nVal; }
            set { _nVal = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
