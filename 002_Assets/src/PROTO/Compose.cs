/*
 * Declares the protobuf-net message contracts used by the compose feature. Each class maps its
 * properties to numbered wire tags through ProtoMember attributes and holds no logic of its own,
 * so the serializer's reading of those attributes decides all encoding. Nesting comes from list
 * fields: Msg_S_C_Compose_View holds sComposType entries, each sComposType holds sComposLevel
 * entries, and Msg_S_C_Compose_List holds sComposEquipId entries. Every class implements
 * IExtensible, so fields with tags it does not declare are kept in a lazily created extension
 * object and can be written back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
namespace Compose
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Compose_Equip_List")]
    public partial class Msg_C_S_Compose_Equip_List : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Backing field for tag 1. Because IsRequired is true, protobuf-net writes this field on
        /// every serialization instead of skipping a default value. The Default format for a string
        /// is a length-prefixed UTF-8 field.
        /// </summary>
        private string _strType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strType
        {
            get { return _strType; }
            set { _strType = value; }
        }
        /// <summary>
        /// Tag numbers belong to their own message. Tag 2 here has nothing to do with tag 1
        /// strLevel in Msg_C_S_Compose_Equip, even though the property name is the same.
        /// </summary>
        private string _strLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strLevel
        {
            get { return _strLevel; }
            set { _strLevel = value; }
        }
        /// <summary>
        /// Stores fields read from the stream whose tags this class does not declare. It stays null
        /// until protobuf-net asks for it with createIfMissing set to true, so a message without
        /// unknown fields allocates nothing extra.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so the store can only be reached through
        /// IExtensible. The ref argument lets the shared helper assign a newly created extension
        /// into this instance's own field.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Compose_Equip")]
    public partial class Msg_C_S_Compose_Equip : global::ProtoBuf.IExtensible
    {

        private string _strLevel;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strLevel
        {
            get { return _strLevel; }
            set { _strLevel = value; }
        }
        /// <summary>
        /// TwosComplement writes the int as a plain varint. Small non-negative IDs are short: 5 is
        /// one byte and 300 is two. A negative value is sign-extended to 64 bits and always takes
        /// ten bytes.
        /// </summary>
        private int _nID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Compose_Equip_Info")]
    public partial class Msg_C_S_Compose_Equip_Info : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// This class has the same tags and types as Msg_C_S_Compose_Equip, so bytes from one
        /// decode cleanly as the other. Only the contract name separates them, and that name is not
        /// part of the encoded bytes.
        /// </summary>
        private string _strLevel;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strLevel
        {
            get { return _strLevel; }
            set { _strLevel = value; }
        }
        private int _nID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sComposLevel")]
    public partial class sComposLevel : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Single-field element type. It exists so that composLevelList in sComposType can carry
        /// one string per list entry.
        /// </summary>
        private string _strLevel;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strLevel
        {
            get { return _strLevel; }
            set { _strLevel = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sComposType")]
    public partial class sComposType : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Repeated field with no setter. The list is created once here, and protobuf-net appends
        /// decoded elements into it. Deserializing into an instance that already has entries
        /// therefore adds to them rather than replacing them. An empty list writes no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sComposLevel> _composLevelList = new global::System.Collections.Generic.List<sComposLevel>();
        [global::ProtoBuf.ProtoMember(2, Name=@"composLevelList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sComposLevel> composLevelList
        {
            get { return _composLevelList; }
        }
        /// <summary>
        /// Declared after the tag 2 list but carries tag 1. The order in which fields are declared
        /// has no effect on the wire; only the number matters.
        /// </summary>
        private string _strType;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strType
        {
            get { return _strType; }
            set { _strType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Compose_View")]
    public partial class Msg_S_C_Compose_View : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Outer level of a two-level tree: view, then types, then levels. Each sComposType is
        /// written as a length-prefixed sub-message that contains its own level list. Only the tag
        /// is encoded, so renaming this property does not change the bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sComposType> _ComposeTpyeList = new global::System.Collections.Generic.List<sComposType>();
        [global::ProtoBuf.ProtoMember(1, Name=@"ComposeTpyeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sComposType> ComposeTpyeList
        {
            get { return _ComposeTpyeList; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sComposEquipId")]
    public partial class sComposEquipId : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Wraps a single int so it can be a list element. Each entry in equipIDList costs a tag, a
        /// length and then this field's own tag and varint.
        /// </summary>
        private int _nId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nId
        {
            get { return _nId; }
            set { _nId = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Compose_List")]
    public partial class Msg_S_C_Compose_List : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The four scalar fields of Msg_S_C_Compose_List take tags 1 to 4 and are all required, so
        /// each is emitted even when it is zero or false.
        /// </summary>
        private int _nNeedLevel;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nNeedLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedLevel
        {
            get { return _nNeedLevel; }
            set { _nNeedLevel = value; }
        }
        private int _nNeedRLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNeedRLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedRLevel
        {
            get { return _nNeedRLevel; }
            set { _nNeedRLevel = value; }
        }
        private int _nNeedServerDay;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNeedServerDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedServerDay
        {
            get { return _nNeedServerDay; }
            set { _nNeedServerDay = value; }
        }
        /// <summary>
        /// A bool in the Default format is written as a varint of 0 or 1. Because the field is
        /// required, false is still written explicitly.
        /// </summary>
        private bool _bActivate;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bActivate", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bActivate
        {
            get { return _bActivate; }
            set { _bActivate = value; }
        }
        /// <summary>
        /// Tag 5 holds the repeated sComposEquipId entries. Like the other list fields it has only
        /// a getter and is filled by appending during deserialization.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sComposEquipId> _equipIDList = new global::System.Collections.Generic.List<sComposEquipId>();
        [global::ProtoBuf.ProtoMember(5, Name=@"equipIDList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sComposEquipId> equipIDList
        {
            get { return _equipIDList; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Compose_State")]
    public partial class Msg_S_C_Compose_State : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The only payload of Msg_S_C_Compose_State is this required bool under tag 1.
        /// </summary>
        private bool _bState;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bState
        {
            get { return _bState; }
            set { _bState = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Compose_Help")]
    public partial class Msg_S_C_Compose_Help : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Despite the b prefix, this field is declared as a string and is encoded as one.
        /// </summary>
        private string _bStr;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string bStr
        {
            get { return _bStr; }
            set { _bStr = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Compos_Equip_Info")]
    public partial class Msg_S_C_Compos_Equip_Info : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Msg_S_C_Compos_Equip_Info is a separate contract from Msg_C_S_Compose_Equip_Info, with a
        /// different name and field set. Tags 1 to 6 are required and tag 7 is optional.
        /// </summary>
        private int _nNeedID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nNeedID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedID
        {
            get { return _nNeedID; }
            set { _nNeedID = value; }
        }
        private int _nNeedLevel;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNeedLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedLevel
        {
            get { return _nNeedLevel; }
            set { _nNeedLevel = value; }
        }
        private int _nNeedType;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNeedType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedType
        {
            get { return _nNeedType; }
            set { _nNeedType = value; }
        }
        private int _nNeedNum;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNeedNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedNum
        {
            get { return _nNeedNum; }
            set { _nNeedNum = value; }
        }
        private int _nNeedMoneyTpye;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nNeedMoneyTpye", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedMoneyTpye
        {
            get { return _nNeedMoneyTpye; }
            set { _nNeedMoneyTpye = value; }
        }
        /// <summary>
        /// nNeedMoney is the only 64-bit field in this namespace. It is still a varint, so small
        /// amounts stay short while values beyond the int range remain exact.
        /// </summary>
        private long _nNeedMoney;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nNeedMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long nNeedMoney
        {
            get { return _nNeedMoney; }
            set { _nNeedMoney = value; }
        }
        /// <summary>
        /// The nullable backing field records whether tag 7 is present. A null here means the field
        /// was neither read nor set.
        /// </summary>
        private int? _nID;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            // The getter returns 0 when the value is unset, so a read of 0 cannot tell "unset"
            // apart from "set to 0". Check nIDSpecified to distinguish the two. Assigning 0
            // through the setter does mark the field as present.
            get { return _nID ?? default(int); }
            set { _nID = value; }
        }
        /// <summary>
        /// XmlIgnore and Browsable(false) hide this presence flag from XmlSerializer and from
        /// property grids. Only nID itself is exposed there.
        /// </summary>
        [global::System.Xml.Serialization.XmlIgnore]
        [global::System.ComponentModel.Browsable(false)]
        public bool nIDSpecified
        {
            get { return _nID != null; }
            // The branch runs only when the requested state differs from the current one. Setting
            // true while unset stores nID, which reads as 0, so the field becomes present with
            // value 0. Setting false while set stores null. Any other combination leaves the field
            // unchanged.
            set { if (value == (_nID == null))_nID = value ? nID : (int?)null; }
        }
        /// <summary>
        /// protobuf-net looks for a ShouldSerialize method named after the property, so tag 7 is
        /// written only while nIDSpecified is true.
        /// </summary>
        private bool ShouldSerializenID() { return nIDSpecified; }
        /// <summary>
        /// Reset method for the property-reset convention. It returns nID to the unset state by
        /// clearing the presence flag.
        /// </summary>
        private void ResetnID() { nIDSpecified = false; }

        /// <summary>
        /// Same unknown-field store as in the other contracts. It is independent per instance, and
        /// tag 7 is not kept in it because this class declares tag 7.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
