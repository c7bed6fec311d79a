/*
 * Declares three protobuf-net message contracts whose properties map one-to-one to numbered wire
 * fields. Each class stores its values in private backing fields and keeps any fields it does not
 * declare in an extension object that is created only when needed. The contracts share no state
 * and need no call order, so each can be serialized or deserialized on its own.
 */
namespace Copy
{
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Smzs_Left_Panel")]
    [global::System.Serializable]
    public class Msg_S_C_Copy_Smzs_Left_Panel : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Get-only repeated field: the list exists from construction, so it is empty rather than
        /// null when tag 1 is absent. Merging into an existing instance appends entries instead of
        /// replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sCopyMsgSmzsPanelInfo> _tipsList = new global::System.Collections.Generic.List<sCopyMsgSmzsPanelInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"tipsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sCopyMsgSmzsPanelInfo> tipsList
        {
            get { return _tipsList; }
        }

        private string _strBottomTips;
        /// <summary>
        /// IsRequired makes the serializer write tag 2 even at its default, unlike the list above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strBottomTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strBottomTips
        {
            get { return _strBottomTips; }
            set { _strBottomTips = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible hook: tags read from the wire that the class does not declare are
        /// kept here, so re-serializing the message still carries them.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
namespace Copy
{
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Wlzb_Player_Count")]
    [global::System.Serializable]
    public class Msg_S_C_Copy_Wlzb_Player_Count : global::ProtoBuf.IExtensible
    {

        private int _nRemainCount;
        /// <summary>
        /// TwosComplement encodes the int as a plain varint, so a negative value takes ten bytes on
        /// the wire rather than the shorter ZigZag form.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nRemainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRemainCount
        {
            get { return _nRemainCount; }
            set { _nRemainCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
namespace Copy
{
    [global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Copy_Yzbl_Reset_Camp_Before")]
    [global::System.Serializable]
    public class Msg_S_C_Copy_Yzbl_Reset_Camp_Before : global::ProtoBuf.IExtensible
    {

        private int _nRemainTime;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nRemainTime
        {
            get { return _nRemainTime; }
            set { _nRemainTime = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
