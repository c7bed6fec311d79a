/*
 * Defines the guide contracts: a per-entry record of nID and nState, a message that pairs an end
 * flag with a list of those records, and a message with the same two ints. sGuideInfo and
 * Msg_C_S_Guide_Set_State use identical tags and encodings, so the bytes of one decode cleanly as
 * the other.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace GuideMsg
{
    // 单个引导信息
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sGuideInfo")]
    public partial class sGuideInfo : global::ProtoBuf.IExtensible
    {
        public sGuideInfo() {}
        
        private int _nID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }
        private int _nState;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nState
        {
            get { return _nState; }
            set { _nState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Guide_Answer_Info")]
    public partial class Msg_S_C_Guide_Answer_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Guide_Answer_Info() {}
        
        private bool _bEnd;
        /// <summary>
        /// bEnd is required, so false is written too: a message with bEnd false and an empty
        /// guideList is exactly two bytes, the key 0x08 for tag 1 as a varint followed by 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bEnd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bEnd
        {
            get { return _bEnd; }
            set { _bEnd = value; }
        }
        /// <summary>
        /// Getter-only list filled in place by protobuf-net; each entry goes out as a separate
        /// tag-2 record, so order is kept and duplicate ids are not merged.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sGuideInfo> _guideList = new global::System.Collections.Generic.List<sGuideInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"guideList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGuideInfo> guideList
        {
            get { return _guideList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guide_Set_State")]
    public partial class Msg_C_S_Guide_Set_State : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guide_Set_State() {}
        
        private int _nID;
        /// <summary>
        /// Tags 1 and 2 match sGuideInfo, so values taken from an sGuideInfo keep the same wire
        /// layout when copied into this message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }
        private int _nState;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nState
        {
            get { return _nState; }
            set { _nState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    }
}
