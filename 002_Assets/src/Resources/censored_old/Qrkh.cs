/*
 * Defines protobuf-net message contracts for the Qrkh feature. They are plain data holders: their
 * only behaviour is storing fields, assigning wire tags, and tracking optional fields in
 * sTaskInfo. Four element types are carried as repeated entries inside list messages:
 * sGradeAwardInfo in AwardInfoList of Msg_S_C_Send_Qrkh_All_Info, sTaskClassName in TaskList of
 * Msg_S_C_Send_Day_Info, sTaskInfo in TaskAllList of Msg_S_C_Class_Info, and sDayRedPoint in
 * redpointlist of Msg_S_C_RedPoint. The other messages each carry a single int or string. Every
 * type keeps an extension slot, so fields with tags the contract does not declare survive a read
 * and a re-write.
 */
namespace Qrkh
{
  /// <summary>
  /// One entry of AwardInfoList. On the wire, fields are identified only by their ProtoMember
  /// numbers, not by the C# or Name strings. Renumbering a member therefore breaks reading by a
  /// peer that still uses the old number.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sGradeAwardInfo")]
  public class sGradeAwardInfo : global::ProtoBuf.IExtensible
  {
    public sGradeAwardInfo() {}
    
    private int _nNeedGrade;
    /// <summary>
    /// IsRequired = true makes protobuf-net write the field even when it holds the default 0. A
    /// zero still costs a key byte and a value byte: 0x08 for tag 1 as a varint, then 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nNeedGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedGrade
    {
      get { return _nNeedGrade; }
      set { _nNeedGrade = value; }
    }
    private int _nItemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItemId
    {
      get { return _nItemId; }
      set { _nItemId = value; }
    }
    private int _nCount;
    /// <summary>
    /// TwosComplement is plain varint encoding. 300 takes two bytes (0xAC 0x02), but any negative
    /// value, such as -1, is sign-extended to 64 bits and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCount
    {
      get { return _nCount; }
      set { _nCount = value; }
    }
    private int _nBind;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBind
    {
      get { return _nBind; }
      set { _nBind = value; }
    }
    /// <summary>
    /// Holds the bytes of fields whose tags this contract does not declare, so they are written
    /// back when the object is serialized again. It stays null until protobuf-net asks for it with
    /// createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it can be reached only through an
    /// IExtensible reference. Extensible.GetExtensionObject fills the field passed by ref on
    /// demand.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Element of Msg_S_C_Send_Day_Info.TaskList. Its tag-1 int has the same wire layout as
  /// Msg_C_S_Open_Class.nClassId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sTaskClassName")]
  public class sTaskClassName : global::ProtoBuf.IExtensible
  {
    public sTaskClassName() {}
    
    private int _nClassId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nClassId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nClassId
    {
      get { return _nClassId; }
      set { _nClassId = value; }
    }
    private string _strClassName;
    /// <summary>
    /// DataFormat.Default on a string gives a length-delimited UTF-8 field: key byte 0x12 for tag
    /// 2, then a varint byte count, then the bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strClassName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strClassName
    {
      get { return _strClassName; }
      set { _strClassName = value; }
    }
    private int _nRedPointState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nRedPointState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nRedPointState
    {
      get { return _nRedPointState; }
      set { _nRedPointState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Element of Msg_S_C_Class_Info.TaskAllList and the only type in this namespace with optional
  /// members. Tags 1 to 11 are always written; strSmallTitle (tag 12) and strScript (tag 13) are
  /// written only when their backing fields are non-null.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sTaskInfo")]
  public class sTaskInfo : global::ProtoBuf.IExtensible
  {
    public sTaskInfo() {}
    
    private string _strTaskName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strTaskName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strTaskName
    {
      get { return _strTaskName; }
      set { _strTaskName = value; }
    }
    private int _nTaskId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nTaskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTaskId
    {
      get { return _nTaskId; }
      set { _nTaskId = value; }
    }
    private int _nNeedNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNeedNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedNum
    {
      get { return _nNeedNum; }
      set { _nNeedNum = value; }
    }
    private int _nHaveNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nHaveNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHaveNum
    {
      get { return _nHaveNum; }
      set { _nHaveNum = value; }
    }
    private int _nGiveGrade;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nGiveGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nGiveGrade
    {
      get { return _nGiveGrade; }
      set { _nGiveGrade = value; }
    }
    private int _nAwardGet;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nAwardGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nAwardGet
    {
      get { return _nAwardGet; }
      set { _nAwardGet = value; }
    }
    private int _nItemId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItemId
    {
      get { return _nItemId; }
      set { _nItemId = value; }
    }
    private int _nCound;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nCound", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCound
    {
      get { return _nCound; }
      set { _nCound = value; }
    }
    private int _nBind;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBind
    {
      get { return _nBind; }
      set { _nBind = value; }
    }
    private int _nJoinType;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nJoinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nJoinType
    {
      get { return _nJoinType; }
      set { _nJoinType = value; }
    }
    private string _strMainTitle;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"strMainTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strMainTitle
    {
      get { return _strMainTitle; }
      set { _strMainTitle = value; }
    }
    private string _strSmallTitle;
    /// <summary>
    /// A null backing field marks absence. protobuf-net writes tag 12 (key byte 0x62) only when
    /// ShouldSerializestrSmallTitle returns true.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"strSmallTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strSmallTitle
    {
      // Reads never return null: an absent value reads as string.Empty. Callers therefore cannot
      // tell absent from empty through this getter and must use strSmallTitleSpecified.
      get { return _strSmallTitle ?? string.Empty; }
      set { _strSmallTitle = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool strSmallTitleSpecified
    {
      get { return _strSmallTitle != null; }
      // Acts only when the requested state differs from the current one. Setting true on an absent
      // value stores the getter's result, string.Empty, so an empty title is then sent. Setting
      // false drops the stored text to null. Assigning the current state again changes nothing.
      set { if (value == (_strSmallTitle == null)) _strSmallTitle = value ? strSmallTitle : null; }
    }
    /// <summary>
    /// protobuf-net and System.ComponentModel find ShouldSerialize and Reset methods by this naming
    /// pattern. The suffix must keep matching the property name exactly, even though the methods
    /// are private.
    /// </summary>
    private bool ShouldSerializestrSmallTitle() { return strSmallTitleSpecified; }
    /// <summary>
    /// Clearing through the Specified setter nulls the field. After Reset, the getter yields
    /// string.Empty and nothing is written for tag 12.
    /// </summary>
    private void ResetstrSmallTitle() { strSmallTitleSpecified = false; }
    
    private string _strScript;
    /// <summary>
    /// Same optional pattern as strSmallTitle, for tag 13 (key byte 0x6A).
    /// </summary>
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"strScript", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strScript
    {
      get { return _strScript ?? string.Empty; }
      set { _strScript = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool strScriptSpecified
    {
      get { return _strScript != null; }
      // As with strSmallTitleSpecified, setting true on an absent script stores string.Empty, so
      // tag 13 is then written with a zero length.
      set { if (value == (_strScript == null)) _strScript = value ? strScript : null; }
    }
    private bool ShouldSerializestrScript() { return strScriptSpecified; }
    private void ResetstrScript() { strScriptSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Element of Msg_S_C_RedPoint.redpointlist. Tag 1 holds an int with the same layout as
  /// Msg_C_S_Open_Day.nDay.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sDayRedPoint")]
  public class sDayRedPoint : global::ProtoBuf.IExtensible
  {
    public sDayRedPoint() {}
    
    private int _nDay;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nDay
    {
      get { return _nDay; }
      set { _nDay = value; }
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
  
  /// <summary>
  /// Three required ints, the repeated AwardInfoList and nServerDay. Tag 5 comes after the list by
  /// number, but a protobuf reader accepts fields in any order they arrive.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_Qrkh_All_Info")]
  public class Msg_S_C_Send_Qrkh_All_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Send_Qrkh_All_Info() {}
    
    private int _nRestTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nRestTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nRestTime
    {
      get { return _nRestTime; }
      set { _nRestTime = value; }
    }
    private int _nHaveGrade;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nHaveGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHaveGrade
    {
      get { return _nHaveGrade; }
      set { _nHaveGrade = value; }
    }
    private int _nSumGrade;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nSumGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nSumGrade
    {
      get { return _nSumGrade; }
      set { _nSumGrade = value; }
    }
    /// <summary>
    /// Readonly and get-only, so protobuf-net adds decoded entries to this existing list instead of
    /// replacing it. Merging into an instance that already holds entries appends to them. An empty
    /// list writes nothing for tag 4.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sGradeAwardInfo> _AwardInfoList = new global::System.Collections.Generic.List<sGradeAwardInfo>();
    /// <summary>
    /// Each element is written as its own tag-4 length-delimited sub-message, so a list of three
    /// entries produces three separate tag-4 fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"AwardInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sGradeAwardInfo> AwardInfoList
    {
      get { return _AwardInfoList; }
    }

    private int _nServerDay;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nServerDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nServerDay
    {
      get { return _nServerDay; }
      set { _nServerDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// With nDay always written, an instance set to 5 serializes to exactly two bytes: 0x08 0x05.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Open_Day")]
  public class Msg_C_S_Open_Day : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_Open_Day() {}
    
    private int _nDay;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nDay
    {
      get { return _nDay; }
      set { _nDay = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Carries only the repeated TaskList, so an instance with an empty list and no extension data
  /// serializes to zero bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_Day_Info")]
  public class Msg_S_C_Send_Day_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Send_Day_Info() {}
    
    private readonly global::System.Collections.Generic.List<sTaskClassName> _TaskList = new global::System.Collections.Generic.List<sTaskClassName>();
    [global::ProtoBuf.ProtoMember(1, Name=@"TaskList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sTaskClassName> TaskList
    {
      get { return _TaskList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// The tag-1 int lines up byte for byte with sTaskClassName.nClassId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Open_Class")]
  public class Msg_C_S_Open_Class : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_Open_Class() {}
    
    private int _nClassId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nClassId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nClassId
    {
      get { return _nClassId; }
      set { _nClassId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Wraps the repeated sTaskInfo entries under tag 1. As with the other list properties, the list
  /// can be cleared or added to but never replaced.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Class_Info")]
  public class Msg_S_C_Class_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Class_Info() {}
    
    private readonly global::System.Collections.Generic.List<sTaskInfo> _TaskAllList = new global::System.Collections.Generic.List<sTaskInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"TaskAllList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sTaskInfo> TaskAllList
    {
      get { return _TaskAllList; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// nTypeId is the sole field. A negative id costs ten bytes under TwosComplement encoding, while
  /// 0 to 127 costs one.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Give_Award")]
  public class Msg_C_S_Give_Award : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_Give_Award() {}
    
    private int _nTypeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nTypeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTypeId
    {
      get { return _nTypeId; }
      set { _nTypeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// A single required length-delimited string. Its size on the wire is one key byte (0x0A), the
  /// varint length, then the UTF-8 bytes.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_Desc")]
  public class Msg_S_C_Send_Desc : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Send_Desc() {}
    
    private string _strDesc;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strDesc
    {
      get { return _strDesc; }
      set { _strDesc = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_RedPoint")]
  public class Msg_S_C_RedPoint : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_RedPoint() {}
    
    /// <summary>
    /// Appends on merge like the other list fields. Each sDayRedPoint is nested under tag 1 with
    /// key byte 0x0A.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sDayRedPoint> _redpointlist = new global::System.Collections.Generic.List<sDayRedPoint>();
    [global::ProtoBuf.ProtoMember(1, Name=@"redpointlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sDayRedPoint> redpointlist
    {
      get { return _redpointlist; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
