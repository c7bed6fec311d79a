/*
 * Defines protobuf-net contracts for the GRedPacketMsg messages. sGRedPacketLogInfo is one log row
 * of bSend, strPlayerName and nMoney. Msg_S2C_RedPacket_Answer_Log and Msg_S2C_RedPacket_Add_Log
 * each wrap a list of those rows under tag 1 with the same layout. Msg_S2C_GRedPacket_Update_Info
 * carries five ints, and Msg_C2S_RedPacket_Notify_Add sends nTotalMoney with nCount.
 */
namespace GRedPacketMsg
{  
    /// <summary>
    /// 红包领取记录
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sGRedPacketLogInfo")]
    public partial class sGRedPacketLogInfo : global::ProtoBuf.IExtensible
    {
        private bool _bSend;

        /// <summary>
        /// A bool with DataFormat.Default is written as a varint 0 or 1, and as a required field it
        /// is sent even when false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bSend", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bSend
        {
            get { return _bSend; }
            set { _bSend = value; }
        }
        private string _strPlayerName;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strPlayerName
        {
            get { return _strPlayerName; }
            set { _strPlayerName = value; }
        }
        private int _nMoney;

        /// <summary>
        /// nMoney is stored as given; nothing here rejects 0 or negative amounts, and a negative
        /// value takes ten bytes as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMoney
        {
            get { return _nMoney; }
            set { _nMoney = value; }
        }
        /// <summary>
        /// Collects fields with undeclared tags during decoding so they are written back on
        /// re-encoding; created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// 更新全红气势
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S2C_GRedPacket_Update_Info")]
    public partial class Msg_S2C_GRedPacket_Update_Info : global::ProtoBuf.IExtensible
    {
        private int _nMinMoney;

        /// <summary>
        /// The five required ints below travel as independent fields. This class does not check
        /// that nMinCount &lt;= nCurCount &lt;= nMaxCount or that nRemainTime is non-negative.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nMinMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinMoney
        {
            get { return _nMinMoney; }
            set { _nMinMoney = value; }
        }
        private int _nMinCount;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nMinCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinCount
        {
            get { return _nMinCount; }
            set { _nMinCount = value; }
        }
        private int _nMaxCount;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxCount
        {
            get { return _nMaxCount; }
            set { _nMaxCount = value; }
        }
        private int _nCurCount;

        /// <summary>
        /// nCurCount is sent as its own field and is not derived from any log list in this
        /// namespace.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nCurCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCurCount
        {
            get { return _nCurCount; }
            set { _nCurCount = value; }
        }
        private int _nRemainTime;

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRemainTime
        {
            get { return _nRemainTime; }
            set { _nRemainTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    ///发送红包请求 Msg_C2S_RedPacket_Notify_Add
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C2S_RedPacket_Notify_Add")]
    public partial class Msg_C2S_RedPacket_Notify_Add : global::ProtoBuf.IExtensible
    {
        private int _nTotalMoney;

        /// <summary>
        /// The total and the count are sent side by side without being split. A request for 100
        /// over 3 goes out as tag 1 = 100 and tag 2 = 3, and this class does no splitting or
        /// checking of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nTotalMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nTotalMoney
        {
            get { return _nTotalMoney; }
            set { _nTotalMoney = value; }
        }
        private int _nCount;

        /// <summary>
        /// Zero and negative counts are accepted and written as given.
        /// </summary>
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

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S2C_RedPacket_Answer_Log")]
    public partial class Msg_S2C_RedPacket_Answer_Log : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Unlike a readonly list, this one has a public setter, so a caller may assign a new list.
        /// protobuf-net reads through the getter and appends decoded rows to whichever list is
        /// current.
        /// </summary>
        private global::System.Collections.Generic.List<sGRedPacketLogInfo> _logList = new global::System.Collections.Generic.List<sGRedPacketLogInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"logList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sGRedPacketLogInfo> logList
        {
            get { return _logList; }
            set { _logList = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S2C_RedPacket_Add_Log")]
    public partial class Msg_S2C_RedPacket_Add_Log : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same tag, element type and setter as the list in Msg_S2C_RedPacket_Answer_Log, so the
        /// bytes of either message decode as the other; only the ProtoContract name tells them
        /// apart.
        /// </summary>
        private global::System.Collections.Generic.List<sGRedPacketLogInfo> _logList = new global::System.Collections.Generic.List<sGRedPacketLogInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"logList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sGRedPacketLogInfo> logList
        {
            get { return _logList; }
            set { _logList = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
            
}
