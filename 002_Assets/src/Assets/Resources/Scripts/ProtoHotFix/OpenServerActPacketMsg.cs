/*
 * Declares protobuf-net message contracts that carry display data for three activity panels. One
 * message holds header values plus a repeated list of per-entry records (sActJJInfo), and each
 * entry has its own sActAward list. The other two messages hold header values plus a repeated
 * sActAward list directly. protobuf-net reads and writes each property by its ProtoMember tag
 * number, not by declaration order or property name, so tags must match the peer's definition.
 * Scalars are marked required and are always written; lists produce bytes only when they hold
 * elements. Each object keeps wire fields it does not declare in its extension store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace OpenServerActPacketMsg
{
    /// <summary>
    /// 进阶返利活动数据
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sActJJInfo")]
    public class sActJJInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// One entry of Msg_S_C_Activities_JJ_Info.listActInfo. Tags 1 to 5 are required scalars
        /// and tag 6 is the entry's own award list. If the peer numbers a field differently, its
        /// value never reaches the matching property here.
        /// </summary>
        private string _strDes_small;
        /// <summary>
        /// IsRequired makes protobuf-net write this tag even when the value equals the type
        /// default. The Name string is the schema name only; the wire carries just the tag number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strDes_small", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strDes_small
        {
            get { return _strDes_small; }
            set { _strDes_small = value; }
        }

        private string _strImage;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strImage
        {
            get { return _strImage; }
            set { _strImage = value; }
        }

        /// <summary>
        /// The list is readonly with a getter only, so protobuf-net fills it by adding to the
        /// instance created here. Decoding into an object that already holds items appends to them
        /// rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sActAward> _listAward = new global::System.Collections.Generic.List<sActAward>();
        /// <summary>
        /// Declared third but tagged 6. Wire order follows tag numbers, so moving this declaration
        /// changes nothing, while renumbering the tag breaks compatibility. Repeated fields carry
        /// no IsRequired; an empty list writes nothing and decodes as an empty list.
        /// </summary>
        [ProtoBuf.ProtoMember(6, Name = @"listAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sActAward> listAward
        {
            get { return _listAward; }
        }

        private int _nNum;
        /// <summary>
        /// TwosComplement is the plain int32 varint encoding, so the peer must use int32 and not
        /// sint32 (ZigZag), or the same bytes decode to different numbers. With this encoding a
        /// negative value costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNum
        {
            get { return _nNum; }
            set { _nNum = value; }
        }

        private string _strButtonState;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strButtonState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strButtonState
        {
            get { return _strButtonState; }
            set { _strButtonState = value; }
        }

        private int _nIndex;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        /// <summary>
        /// Holds fields read from the wire whose tags this class does not declare, so they survive
        /// a decode and re-encode. GetExtensionObject creates the store only when called with
        /// createIfMissing true; until then the field stays null.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the extension store is reachable only through an
        /// IExtensible reference.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    /// <summary>
    /// Top-level message for this panel: background image, countdown flag, time and text under tags
    /// 1 to 4, and sActJJInfo entries under tag 5. Tag 5 is declared second but is written after
    /// tags 1 to 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Activities_JJ_Info")]
    public class Msg_S_C_Activities_JJ_Info : global::ProtoBuf.IExtensible
    {
        private string _strBackImage;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strBackImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strBackImage
        {
            get { return _strBackImage; }
            set { _strBackImage = value; }
        }

        /// <summary>
        /// Each element is an embedded sActJJInfo message, and elements keep their wire order in
        /// the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sActJJInfo> _listActInfo = new global::System.Collections.Generic.List<sActJJInfo>();
        [ProtoBuf.ProtoMember(5, Name = @"listActInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sActJJInfo> listActInfo
        {
            get { return _listActInfo; }
        }

        /// <summary>
        /// A bool is encoded as a varint 0 or 1. Because the field is required, false is still
        /// written instead of being omitted.
        /// </summary>
        private bool _bCountDown;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bCountDown", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bCountDown
        {
            get { return _bCountDown; }
            set { _bCountDown = value; }
        }

        private string _strActTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strActTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strActTime
        {
            get { return _strActTime; }
            set { _strActTime = value; }
        }

        private string _strText;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strText", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strText
        {
            get { return _strText; }
            set { _strText = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

  
    /// <summary>
    /// 消耗返利活动数据
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Activities_XHXF_Info")]
    public class Msg_S_C_Activities_XHXF_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Uses the same tags 1 to 4 as the JJ message (strBackImage, bCountDown, strActTime,
        /// strText). Here, though, the awards sit directly in this message rather than inside
        /// per-entry records, and tags 5 to 7 add a count, a tip and a button state.
        /// </summary>
        private string _strBackImage;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strBackImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strBackImage
        {
            get { return _strBackImage; }
            set { _strBackImage = value; }
        }

        private readonly global::System.Collections.Generic.List<sActAward> _listAward = new global::System.Collections.Generic.List<sActAward>();
        /// <summary>
        /// This list of the same element type is tag 8 here, tag 6 in sActJJInfo and tag 5 in the
        /// HCSZ message. Tag numbers are scoped per message, so each class must match its own peer
        /// definition.
        /// </summary>
        [ProtoBuf.ProtoMember(8, Name = @"listAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sActAward> listAward
        {
            get { return _listAward; }
        }

        private bool _bCountDown;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"bCountDown", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bCountDown
        {
            get { return _bCountDown; }
            set { _bCountDown = value; }
        }

        private string _strActTime;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strActTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strActTime
        {
            get { return _strActTime; }
            set { _strActTime = value; }
        }

        private string _strText;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"strText", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strText
        {
            get { return _strText; }
            set { _strText = value; }
        }

        /// <summary>
        /// Required int32: a count of 0 is written explicitly, so the receiver sees the tag even
        /// when the count is zero.
        /// </summary>
        private int _nCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCount
        {
            get { return _nCount; }
            set { _nCount = value; }
        }

        private string _strTip;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"strTip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strTip
        {
            get { return _strTip; }
            set { _strTip = value; }
        }

        private string _strButtonState;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"strButtonState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strButtonState
        {
            get { return _strButtonState; }
            set { _strButtonState = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 合充送好礼数据
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Activities_HCSZ_Info")]
    public class Msg_S_C_Activities_HCSZ_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike the other two headers, this message has no countdown flag. strActTime therefore
        /// takes tag 2 and strText tag 3, so tag layouts are not interchangeable between these
        /// classes even where property names match.
        /// </summary>
        private string _strBackImage;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strBackImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strBackImage
        {
            get { return _strBackImage; }
            set { _strBackImage = value; }
        }

        private readonly global::System.Collections.Generic.List<sActAward> _listAward = new global::System.Collections.Generic.List<sActAward>();
        /// <summary>
        /// The award list is tag 5 here and follows the four required strings on the wire.
        /// </summary>
        [ProtoBuf.ProtoMember(5, Name = @"listAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sActAward> listAward
        {
            get { return _listAward; }
        }

        private string _strActTime;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strActTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strActTime
        {
            get { return _strActTime; }
            set { _strActTime = value; }
        }

        private string _strText;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strText", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strText
        {
            get { return _strText; }
            set { _strText = value; }
        }

        /// <summary>
        /// strHelp takes tag 4, which is strText's tag in the other two messages. Code that copies
        /// between these classes by tag number would put the wrong text into each field.
        /// </summary>
        private string _strHelp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"strHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strHelp
        {
            get { return _strHelp; }
            set { _strHelp = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
