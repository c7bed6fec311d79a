/*
 * Defines the protobuf-net contracts for group lookups: two per-entry records and four wrapper
 * messages that each carry one repeated list at tag 1. Both records start with strName, nLevel and
 * nJob at tags 1 to 3 and then diverge, so sGroupNearGroupInfo and sGroupCommonInfo are not
 * interchangeable on the wire past tag 3. The three wrappers built on sGroupCommonInfo share one
 * layout, so their bytes decode into each other and only the type the reader picks tells them
 * apart. Every scalar member is marked required, so zero ints are still written, and each object
 * keeps unknown tags in its own extension store.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace GroupMsg
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sGroupNearGroupInfo")]
    public partial class sGroupNearGroupInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net creates instances through this parameterless constructor before it assigns
        /// the members read from the input, so each field starts at its C# default.
        /// </summary>
        public sGroupNearGroupInfo() {}
        
        private string _strName;
        /// <summary>
        /// Fields are matched by tag number, not by property name, so a property can be renamed
        /// freely but changing the number breaks decoding against the other side; IsRequired makes
        /// the value be written even when it equals the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }
        private int _nLevel;
        /// <summary>
        /// TwosComplement writes the int as a plain varint: a small level such as 5 costs one byte
        /// after the key, while any negative value is sign-extended to ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }
        private int _nJob;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nJob
        {
            get { return _nJob; }
            set { _nJob = value; }
        }
        private int _nMemberCount;
        /// <summary>
        /// nMemberCount and nMaxMemberCount travel as two independent ints; nothing in this class
        /// relates them, so the reader gets whatever pair the sender set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nMemberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMemberCount
        {
            get { return _nMemberCount; }
            set { _nMemberCount = value; }
        }
        private int _nMaxMemberCount;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nMaxMemberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxMemberCount
        {
            get { return _nMaxMemberCount; }
            set { _nMaxMemberCount = value; }
        }
        private string _strGuildName;
        /// <summary>
        /// In this record the guild name sits at tag 6 and the group id at tag 7, one slot later
        /// than in sGroupCommonInfo, because the two member counts take tags 4 and 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"strGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strGuildName
        {
            get { return _strGuildName; }
            set { _strGuildName = value; }
        }
        private int _nGroupID;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nGroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nGroupID
        {
            get { return _nGroupID; }
            set { _nGroupID = value; }
        }
        /// <summary>
        /// Starts null and is only filled when protobuf-net asks for it with createIfMissing true,
        /// which lets fields with tags this class does not declare be kept and written back out
        /// instead of dropped.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference, which
        /// is how protobuf-net calls it.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sGroupCommonInfo")]
    public partial class sGroupCommonInfo : global::ProtoBuf.IExtensible
    {
        public sGroupCommonInfo() {}
        
        private string _strName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }
        private int _nLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }
        private int _nJob;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nJob
        {
            get { return _nJob; }
            set { _nJob = value; }
        }
        private int _nPower;
        /// <summary>
        /// nPower takes tag 4, the slot that sGroupNearGroupInfo gives to nMemberCount; both are
        /// varints, so decoding one record as the other would not fail but would put a member count
        /// into nPower.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPower
        {
            get { return _nPower; }
            set { _nPower = value; }
        }
        private string _strGuildName;
        /// <summary>
        /// strGuildName is at tag 5 and nGroupID at tag 6 here, against 6 and 7 in the near-group
        /// record.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strGuildName
        {
            get { return _strGuildName; }
            set { _strGuildName = value; }
        }
        private int _nGroupID;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nGroupID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nGroupID
        {
            get { return _nGroupID; }
            set { _nGroupID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Group_Answer_Near_Group_Info")]
    public partial class Msg_S_C_Group_Answer_Near_Group_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Group_Answer_Near_Group_Info() {}
        
        /// <summary>
        /// The list is readonly and has no setter, so protobuf-net adds decoded entries to this
        /// existing instance; merging into an object that already holds entries appends to them
        /// rather than replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sGroupNearGroupInfo> _infoList = new global::System.Collections.Generic.List<sGroupNearGroupInfo>();
        /// <summary>
        /// Not required and not packed: each entry is written as its own length-delimited record
        /// under tag 1, in list order, and an empty list writes nothing, so an empty message
        /// serializes to zero bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGroupNearGroupInfo> infoList
        {
            get { return _infoList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Group_Answer_Near_Player_Info")]
    public partial class Msg_S_C_Group_Answer_Near_Player_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Group_Answer_Near_Player_Info() {}
    
        /// <summary>
        /// Same shape as the friend and guild wrappers below, one sGroupCommonInfo list at tag 1,
        /// so the bytes of any of the three decode as the others.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sGroupCommonInfo> _infoList = new global::System.Collections.Generic.List<sGroupCommonInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGroupCommonInfo> infoList
        {
            get { return _infoList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Group_Answer_My_Friend_Info")]
    public partial class Msg_S_C_Group_Answer_My_Friend_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Group_Answer_My_Friend_Info() {}
    
        private readonly global::System.Collections.Generic.List<sGroupCommonInfo> _infoList = new global::System.Collections.Generic.List<sGroupCommonInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGroupCommonInfo> infoList
        {
            get { return _infoList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Group_Answer_My_Guild_Info")]
    public partial class Msg_S_C_Group_Answer_My_Guild_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Group_Answer_My_Guild_Info() {}
        
        private readonly global::System.Collections.Generic.List<sGroupCommonInfo> _infoList = new global::System.Collections.Generic.List<sGroupCommonInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"infoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGroupCommonInfo> infoList
        {
            get { return _infoList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
