/*
 * Defines protobuf-net contracts for the DailyCopy message family: a list of copy summaries, a
 * detail request and its detail reply, entry info, progress text, a win result and an award
 * message. sAwardItem is the shared building block, nested as a repeated list in the detail, entry
 * and win messages, while sCopyInfo is nested in Msg_S_C_CopyInfoList. The same strCopyId field
 * appears in the summary entry, the detail request and the detail reply. Each class holds only
 * tagged fields plus an extension object for tags it does not declare, and none depends on
 * another's state.
 */
namespace DailyCopy
{
    /// <summary>
    /// Summary entry with five required fields on tags 1 to 5, three strings and two ints. Each int
    /// is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sCopyInfo")]
    [global::System.Serializable]
    public class sCopyInfo : global::ProtoBuf.IExtensible
    {
        private string _strCopyId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strCopyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCopyId
        {
            get { return _strCopyId; }
            set { _strCopyId = value; }
        }


        private string _strAwardName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strAwardName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strAwardName
        {
            get { return _strAwardName; }
            set { _strAwardName = value; }
        }

        private int _nLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }

        private int _nLeftTimes;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nLeftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTimes
        {
            get { return _nLeftTimes; }
            set { _nLeftTimes = value; }
        }

        private string _strCopyName;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"strCopyName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCopyName
        {
            get { return _strCopyName; }
            set { _strCopyName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps sCopyInfo entries in repeated tag 1. A list with no entries serializes to an empty
    /// payload, apart from any stored extension fields.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_CopyInfoList")]
    [global::System.Serializable]
    public class Msg_S_C_CopyInfoList : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Readonly and created with the message, so a reader can iterate it without a null check
        /// even when no entries arrived.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyInfo> _copyInfoList = new global::System.Collections.Generic.List<sCopyInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"copyInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyInfo> copyInfoList
        {
            get { return _copyInfoList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries only strCopyId on tag 1, the same field name and tag used by the reply below.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_GetCopyDetailInfo")]
    [global::System.Serializable]
    public class Msg_C_S_GetCopyDetailInfo : global::ProtoBuf.IExtensible
    {

        private string _strCopyId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strCopyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCopyId
        {
            get { return _strCopyId; }
            set { _strCopyId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags do not follow declaration order. awardItemList is declared second but sits on tag 7,
    /// while the scalars after it use tags 3 to 6. Fields are identified by tag, so reordering
    /// declarations changes nothing, but changing a tag number breaks agreement with the other side
    /// of the exchange.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_CopyDetailInfo")]
    [global::System.Serializable]
    public class Msg_S_C_CopyDetailInfo : global::ProtoBuf.IExtensible
    {

        private string _strCopyId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strCopyId", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCopyId
        {
            get { return _strCopyId; }
            set { _strCopyId = value; }
        }

        private int _nLeftTimes;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nLeftTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTimes
        {
            get { return _nLeftTimes; }
            set { _nLeftTimes = value; }
        }

        /// <summary>
        /// Repeated sAwardItem list on tag 7; it stays empty rather than null when the reply
        /// carries no items.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sAwardItem> _awardItemList = new global::System.Collections.Generic.List<sAwardItem>();
        [global::ProtoBuf.ProtoMember(7, Name = @"awardItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sAwardItem> awardItemList
        {
            get { return _awardItemList; }
        }

        private int _nLimitTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLimitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLimitTime
        {
            get { return _nLimitTime; }
            set { _nLimitTime = value; }
        }

        private string _strCostItemName;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"strCostItemName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strCostItemName
        {
            get { return _strCostItemName; }
            set { _strCostItemName = value; }
        }

        private int _nCostItemCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nCostItemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCostItemCount
        {
            get { return _nCostItemCount; }
            set { _nCostItemCount = value; }
        }

        /// <summary>
        /// nCostItemCount and nHadItemCount travel as separate required ints; the message itself
        /// does no comparison between them.
        /// </summary>
        private int _nHadItemCount;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nHadItemCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHadItemCount
        {
            get { return _nHadItemCount; }
            set { _nHadItemCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Item and count pair reused by Msg_S_C_CopyDetailInfo, Msg_S_C_EnterInfo and Msg_S_C_Win.
    /// Both fields are required ints encoded as plain varints, so a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"sAwardItem")]
    [global::System.Serializable]
    public class sAwardItem : global::ProtoBuf.IExtensible
    {

        private int _nItemId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemId
        {
            get { return _nItemId; }
            set { _nItemId = value; }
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
    /// Differs entirely from DefenseCattle.Msg_S_C_EnterInfo despite the same contract name. Here
    /// tag 1 is a repeated nested message and tag 2 an int, whereas there tag 1 is an int, so bytes
    /// written from one type would not read correctly as the other.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_EnterInfo")]
    [global::System.Serializable]
    public class Msg_S_C_EnterInfo : global::ProtoBuf.IExtensible
    {

        private readonly global::System.Collections.Generic.List<sAwardItem> _awardItemList = new global::System.Collections.Generic.List<sAwardItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"awardItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sAwardItem> awardItemList
        {
            get { return _awardItemList; }
        }

        private int _nLeftTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTime
        {
            get { return _nLeftTime; }
            set { _nLeftTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a single required string on tag 1. Progress arrives as text, and any parsing of it
    /// is left to the reader.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_UpdateProccess")]
    [global::System.Serializable]
    public class Msg_S_C_UpdateProccess : global::ProtoBuf.IExtensible
    {

        private string _strProcess;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strProcess", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strProcess
        {
            get { return _strProcess; }
            set { _strProcess = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Win result: a repeated sAwardItem list on tag 1 plus the required ints nDoubleCost and
    /// nLeftTime on tags 2 and 3. nLeftTime uses a different tag here than in Msg_S_C_EnterInfo,
    /// where it is tag 2.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Win")]
    [global::System.Serializable]
    public class Msg_S_C_Win : global::ProtoBuf.IExtensible
    {

        private readonly global::System.Collections.Generic.List<sAwardItem> _awardItemList = new global::System.Collections.Generic.List<sAwardItem>();
        [global::ProtoBuf.ProtoMember(1, Name = @"awardItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sAwardItem> awardItemList
        {
            get { return _awardItemList; }
        }

        private int _nDoubleCost;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nDoubleCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDoubleCost
        {
            get { return _nDoubleCost; }
            set { _nDoubleCost = value; }
        }

        private int _nLeftTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTime
        {
            get { return _nLeftTime; }
            set { _nLeftTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same wire layout as DefenseCattle.Msg_C_S_GetAward (nMul on tag 1) but a distinct CLR type,
    /// so the namespace the caller picks decides which one is built.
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

}
