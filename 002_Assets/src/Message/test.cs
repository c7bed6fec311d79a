/*
 * Defines two protobuf-net contracts: Msg_C_S_Send with an integer and a string, and sTestInfo
 * with an integer and two strings. All fields are required, so each is written even at its
 * default, and each class keeps an extension object that holds unrecognised fields across a read
 * and write.
 */
namespace test
{
  using System;

  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Send")]
  [global::System.Serializable]
  public class Msg_C_S_Send : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_Send() {}
    
    private int _nID;
    /// <summary>
    /// Tag 1 as a varint; a negative nID costs ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nID
    {
      get { return _nID; }
      set { _nID = value; }
    }
    private string _sName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sName
    {
      get { return _sName; }
      set { _sName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Shares the tag 1 and tag 2 layout of Msg_C_S_Send and adds a third string under tag 3.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sTestInfo")]
  [global::System.Serializable]
  public class sTestInfo : global::ProtoBuf.IExtensible
  {
    public sTestInfo() {}
    
    private int _nID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nID
    {
      get { return _nID; }
      set { _nID = value; }
    }
    private string _strName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    private string _strDesc;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strDesc
    {
      get { return _strDesc; }
      set { _strDesc = value; }
    }
    /// <summary>
    /// Store for unrecognised fields, created lazily through GetExtensionObject when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
