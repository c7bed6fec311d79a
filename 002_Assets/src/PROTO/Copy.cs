/*
 * Declares the protobuf-net message contracts for the Copy namespace. Four element types carry
 * rank rows, item counts and tip text, and several messages hold lists of those elements next to
 * required int and string fields. Each list has only a getter and is filled by appending during
 * deserialization, while scalar fields marked required are written on every serialization. All
 * classes implement IExtensible and keep unrecognized tags in a lazily created extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Copy
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sCopyMsgRankInfo")]
    public partial class sCopyMsgRankInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// sCopyMsgRankInfo is the element type of rankList in Msg_S_C_Copy_Send_Rank. Here the
        /// player name takes tag 1, ahead of the two ints.
        /// </summary>
        private string _strPlayerName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strPlayerName
        {
            get { return _strPlayerName; }
            set { _strPlayerName = value; }
        }
        /// <summary>
        /// nRank and nRankValue, tags 2 and 3, are written as varints. Negative values would cost
        /// ten bytes each.
        /// </summary>
        private int _nRank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRank
        {
            get { return _nRank; }
            set { _nRank = value; }
        }
        private int _nRankValue;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nRankValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRankValue
        {
            get { return _nRankValue; }
            set { _nRankValue = value; }
        }
        /// <summary>
        /// Holds fields with tags other than 1 to 3 that are found in a rank row. It is created
        /// only when protobuf-net requests it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sCopyMsgItemInfo")]
    public partial class sCopyMsgItemInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// sCopyMsgItemInfo is the element type shared by both lists in
        /// Msg_S_C_Copy_Update_Wlzb_Info. Each entry is an item id plus a count.
        /// </summary>
        private int _nItemID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemID
        {
            get { return _nItemID; }
            set { _nItemID = value; }
        }
        /// <summary>
        /// The count is a required varint, so an entry with a count of 0 still writes both of its
        /// fields.
        /// </summary>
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

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sCopyMsgYzblRankInfo")]
    public partial class sCopyMsgYzblRankInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// sCopyMsgYzblRankInfo puts nRank at tag 1 and strPlayerName at tag 2, which is the
        /// reverse of sCopyMsgRankInfo. The two row types cannot decode each other's bytes, even
        /// for the fields whose names match.
        /// </summary>
        private int _nRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRank
        {
            get { return _nRank; }
            set { _nRank = value; }
        }
        private string _strPlayerName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strPlayerName
        {
            get { return _strPlayerName; }
            set { _strPlayerName = value; }
        }
        private int _nLevel;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }
        /// <summary>
        /// nJob and the other ints in this row are plain varints. Tags 3 to 5 have no counterpart
        /// in sCopyMsgRankInfo.
        /// </summary>
        private int _nJob;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nJob
        {
            get { return _nJob; }
            set { _nJob = value; }
        }
        private int _nScore;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nScore
        {
            get { return _nScore; }
            set { _nScore = value; }
        }
        /// <summary>
        /// The unknown-field store for this row type, allocated on first request like the store in
        /// every other contract here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sCopyMsgSmzsPanelInfo")]
    public partial class sCopyMsgSmzsPanelInfo : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// sCopyMsgSmzsPanelInfo holds two required strings under tags 1 and 2, each a
        /// length-prefixed UTF-8 field.
        /// </summary>
        private string _strLeftTips;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strLeftTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strLeftTips
        {
            get { return _strLeftTips; }
            set { _strLeftTips = value; }
        }
        private string _strRightTips;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strRightTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strRightTips
        {
            get { return _strRightTips; }
            set { _strRightTips = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_EnterCopy")]
    public partial class Msg_C_S_EnterCopy : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The copy identifier is carried as a string, not an int, so it is encoded as a
        /// length-prefixed field under tag 1.
        /// </summary>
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

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_CopyLeftTime")]
    public partial class Msg_S_C_CopyLeftTime : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Msg_S_C_CopyLeftTime carries four required ints under tags 1 to 4. Each remaining-time
        /// field sits next to a field of the same name with a Start prefix.
        /// </summary>
        private int _nCopyLeftTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nCopyLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCopyLeftTime
        {
            get { return _nCopyLeftTime; }
            set { _nCopyLeftTime = value; }
        }
        private int _nStartCopyLeftTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nStartCopyLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nStartCopyLeftTime
        {
            get { return _nStartCopyLeftTime; }
            set { _nStartCopyLeftTime = value; }
        }
        private int _nRefreshMonLeftTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nRefreshMonLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRefreshMonLeftTime
        {
            get { return _nRefreshMonLeftTime; }
            set { _nRefreshMonLeftTime = value; }
        }
        private int _nStartRefreshMonLeftTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nStartRefreshMonLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nStartRefreshMonLeftTime
        {
            get { return _nStartRefreshMonLeftTime; }
            set { _nStartRefreshMonLeftTime = value; }
        }
        /// <summary>
        /// The unknown-field store for the timer message, created lazily.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Send_Rank")]
    public partial class Msg_S_C_Copy_Send_Rank : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// A repeated field of sCopyMsgRankInfo rows, each written as a length-prefixed sub-message
        /// under tag 1. An empty list adds no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyMsgRankInfo> _rankList = new global::System.Collections.Generic.List<sCopyMsgRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyMsgRankInfo> rankList
        {
            get { return _rankList; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Update_Wlzb_Info")]
    public partial class Msg_S_C_Copy_Update_Wlzb_Info : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Both lists in this message hold sCopyMsgItemInfo and differ only by tag. protobuf-net
        /// routes each element by its tag, so entries stay in their own list even when the two are
        /// interleaved on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyMsgItemInfo> _joinItemList = new global::System.Collections.Generic.List<sCopyMsgItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"joinItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyMsgItemInfo> joinItemList
        {
            get { return _joinItemList; }
        }
        /// <summary>
        /// Tag 2 fills winItemList. Like joinItemList it has no setter, so a repeated decode into
        /// the same instance appends new entries after the existing ones.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyMsgItemInfo> _winItemList = new global::System.Collections.Generic.List<sCopyMsgItemInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"winItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyMsgItemInfo> winItemList
        {
            get { return _winItemList; }
        }
        /// <summary>
        /// nRemainTime and nBeginTemainTime use tags 3 and 4, after the two lists. They are
        /// required, so they are written even when zero.
        /// </summary>
        private int _nRemainTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRemainTime
        {
            get { return _nRemainTime; }
            set { _nRemainTime = value; }
        }
        private int _nBeginTemainTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nBeginTemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nBeginTemainTime
        {
            get { return _nBeginTemainTime; }
            set { _nBeginTemainTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Self_Rank_Info")]
    public partial class Msg_S_C_Copy_Self_Rank_Info : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Msg_S_C_Copy_Self_Rank_Info has the same two varint tags as the rank row's last two
        /// fields, but at tags 1 and 2 instead of 2 and 3.
        /// </summary>
        private int _nSelfRank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nSelfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nSelfRank
        {
            get { return _nSelfRank; }
            set { _nSelfRank = value; }
        }
        private int _nSelfRankValue;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nSelfRankValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nSelfRankValue
        {
            get { return _nSelfRankValue; }
            set { _nSelfRankValue = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Send_Content")]
    public partial class Msg_S_C_Copy_Send_Content : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The single required string of Msg_S_C_Copy_Send_Content, stored at tag 1.
        /// </summary>
        private string _strContent;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strContent
        {
            get { return _strContent; }
            set { _strContent = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Yzbl_Result")]
    public partial class Msg_S_C_Copy_Yzbl_Result : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// This rankList holds sCopyMsgYzblRankInfo. It is a different element type from rankList
        /// in Msg_S_C_Copy_Send_Rank despite having the same name.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyMsgYzblRankInfo> _rankList = new global::System.Collections.Generic.List<sCopyMsgYzblRankInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"rankList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyMsgYzblRankInfo> rankList
        {
            get { return _rankList; }
        }
        /// <summary>
        /// nSelfRank, nSelfScore and nOutTime follow the list at tags 2 to 4. Each is a required
        /// varint.
        /// </summary>
        private int _nSelfRank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nSelfRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nSelfRank
        {
            get { return _nSelfRank; }
            set { _nSelfRank = value; }
        }
        private int _nSelfScore;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nSelfScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nSelfScore
        {
            get { return _nSelfScore; }
            set { _nSelfScore = value; }
        }
        private int _nOutTime;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nOutTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nOutTime
        {
            get { return _nOutTime; }
            set { _nOutTime = value; }
        }
        /// <summary>
        /// The unknown-field store for the result message, created on first request.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
