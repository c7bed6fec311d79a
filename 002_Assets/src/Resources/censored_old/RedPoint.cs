/*
 * Defines protobuf-net contracts for red-point data. sRedPointInfo and Msg_S_C_Send_Red_Point_Info
 * both pair an nType with an nNum under tags 1 and 2. Msg_S_C_Send_All_Red_Point_Info carries many
 * sRedPointInfo entries in one message, and Msg_C_S_Notify_Hide_Red_Point carries a single nID.
 * All fields are required varint ints, and each type keeps an extension slot for unknown tags.
 */
namespace RedPoint
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sRedPointInfo")]
  public class sRedPointInfo : global::ProtoBuf.IExtensible
  {
    public sRedPointInfo() {}
    
    private int _nType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nType
    {
      get { return _nType; }
      set { _nType = value; }
    }
    private int _nNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNum
    {
      get { return _nNum; }
      set { _nNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Uses the same tags and formats as sRedPointInfo, so the bytes of one parse as the other. For
  /// example, nType 2 with nNum 1 encodes as 0x08 0x02 0x10 0x01 in both.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_Red_Point_Info")]
  public class Msg_S_C_Send_Red_Point_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Send_Red_Point_Info() {}
    
    private int _nType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nType
    {
      get { return _nType; }
      set { _nType = value; }
    }
    private int _nNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNum
    {
      get { return _nNum; }
      set { _nNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_All_Red_Point_Info")]
  public class Msg_S_C_Send_All_Red_Point_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Send_All_Red_Point_Info() {}
    
    /// <summary>
    /// Appends on merge rather than being replaced. Each entry goes under tag 1 as a sub-message,
    /// so the entry above becomes 0x0A 0x04 followed by those four bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sRedPointInfo> _redpointlist = new global::System.Collections.Generic.List<sRedPointInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"redpointlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sRedPointInfo> redpointlist
    {
      get { return _redpointlist; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Notify_Hide_Red_Point")]
  public class Msg_C_S_Notify_Hide_Red_Point : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_Notify_Hide_Red_Point() {}
    
    /// <summary>
    /// Uses the same key byte 0x08 as nType in the other types, so only the message type the
    /// receiver expects tells them apart.
    /// </summary>
    private int _nID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nID
    {
      get { return _nID; }
      set { _nID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
