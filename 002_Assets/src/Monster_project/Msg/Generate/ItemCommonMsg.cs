/*
 * Defines the item contracts: sItemCommonInfo, an id and count with an optional nBind, a bare-id
 * sItemInfo, and messages that carry lists of positions, of item records or of ids, plus a single
 * state. nBind is the only optional scalar here: a nullable backing field plus Specified,
 * ShouldSerialize and Reset members let protobuf-net omit tag 3 when it was never set and keep
 * that apart from an explicit zero. The two position-list messages share one wire layout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;
using ProtoBuf.Meta;

namespace ItemCommonMsg
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sItemCommonInfo")]
    public partial class sItemCommonInfo : global::ProtoBuf.IExtensible
    {
        public sItemCommonInfo() {}

        private int _nItemID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemID
        {
            get { return _nItemID; }
            set { _nItemID = value; }
        }
        private int _nCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCount
        {
            get { return _nCount; }
            set { _nCount = value; }
        }
        /// <summary>
        /// Null means tag 3 is absent; any value, including 0, means present.
        /// </summary>
        private int? _nBind;
        /// <summary>
        /// IsRequired false: tag 3 is written only when ShouldSerializenBind returns true, so a
        /// fresh object serializes nItemID and nCount alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"nBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nBind
        {
            // Returns 0 when absent, so the getter alone cannot tell a missing bind value from an
            // explicit 0; nBindSpecified tells them apart.
            get { return _nBind ?? default(int); }
            // Any assignment, even nBind = 0, marks the field present.
            set { _nBind = value; }
        }
        /// <summary>
        /// XmlIgnore keeps the flag from being written as its own XML element and Browsable(false)
        /// hides it from property grids; it is control state, not data.
        /// </summary>
        [XmlIgnore]
        
        [global::System.ComponentModel.Browsable(false)]
        public bool nBindSpecified
        {
            get { return _nBind != null; }
            // Acts only when the requested state differs from the current one. Setting true while
            // absent stores nBind, which is 0 at that point, so the field becomes present with
            // value 0; setting false while present clears it to null; setting true while it
            // already holds 7 leaves 7 untouched.
            set { if (value == (_nBind == null)) _nBind = value ? nBind : (int?)null; }
        }

        /// <summary>
        /// protobuf-net looks these up by name, ShouldSerialize or Reset followed by the member
        /// name, so they are used even though they are private and nothing in this class calls
        /// them.
        /// </summary>
        private bool ShouldSerializenBind() { return nBindSpecified; }
        private void ResetnBind() { nBindSpecified = false; }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing){ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sItemInfo")]
    public partial class sItemInfo : global::ProtoBuf.IExtensible
    {
        public sItemInfo() {}
        
        private int _nItemID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemID
        {
            get { return _nItemID; }
            set { _nItemID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Item_Common_Notify_Recycle")]
    public partial class Msg_C_S_Item_Common_Notify_Recycle : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Item_Common_Notify_Recycle() {}
        
        /// <summary>
        /// Repeated ints without IsPacked: each position is written as its own key and varint, so
        /// the list 3, 4, 5 takes six bytes; order and duplicates are kept as given.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _posList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"posList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> posList
        {
            get { return _posList; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Item_Common_Recycle_Result")]
    public partial class Msg_S_C_Item_Common_Recycle_Result : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Item_Common_Recycle_Result() {}
        
        /// <summary>
        /// Each sItemCommonInfo goes out as a nested length-delimited record under tag 1, carrying
        /// tag 3 only for entries whose nBind was set.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sItemCommonInfo> _itemList = new global::System.Collections.Generic.List<sItemCommonInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sItemCommonInfo> itemList
        {
            get { return _itemList; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Optional_Info")]
    public partial class Msg_S_C_Optional_Info : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Optional_Info() {}
        
        private readonly global::System.Collections.Generic.List<sItemCommonInfo> _itemlist = new global::System.Collections.Generic.List<sItemCommonInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sItemCommonInfo> itemlist
        {
            get { return _itemlist; }
        }
        /// <summary>
        /// nMaxCount is required and sent even as 0; nothing here ties it to how many entries
        /// itemlist holds.
        /// </summary>
        private int _nMaxCount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nMaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxCount
        {
            get { return _nMaxCount; }
            set { _nMaxCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Get_Choise")]
    public partial class Msg_C_S_Get_Choise : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Get_Choise() {}
        
        /// <summary>
        /// sItemInfo carries only nItemID, so each entry names an id with no count or bind value.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sItemInfo> _itemlist = new global::System.Collections.Generic.List<sItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"itemlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sItemInfo> itemlist
        {
            get { return _itemlist; }
        }
    
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Get_Award_State")]
    public partial class Msg_S_C_Get_Award_State : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Get_Award_State() {}
        
        /// <summary>
        /// A single required int, so state 0 is still transmitted as 0x08 0x00.
        /// </summary>
        private int _nState;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nState
        {
            get { return _nState; }
            set { _nState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Item_Common_Notify_Decompose")]
    public partial class Msg_C_S_Item_Common_Notify_Decompose : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Item_Common_Notify_Decompose() {}
        
        /// <summary>
        /// Same layout as Msg_C_S_Item_Common_Notify_Recycle, one unpacked int list at tag 1, so
        /// the bytes of either decode as the other.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _posList = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"posList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> posList
        {
            get { return _posList; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
