/*
 * Defines one protobuf-net contract with four required values: two integers and two strings, each
 * written under a fixed tag even when it holds its default. Fields with tags this class does not
 * declare are kept in the extension object, so they survive a read and re-write.
 */
using System;
using ProtoBuf;

namespace Achieve
{
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Achieve_Success")]
  [Serializable]
  public class Msg_S_C_Achieve_Success : IExtensible
  {
    public Msg_S_C_Achieve_Success() {}
    
    private int _nID;
    /// <summary>
    /// Tag 1 with varint wire type gives key byte (1&lt;&lt;3)|0 = 0x08, so nID = 5 goes out as 08
    /// 05. TwosComplement does not zigzag, so a negative value costs ten varint bytes.
    /// </summary>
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
    private string _strContent;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strContent
    {
      get { return _strContent; }
      set { _strContent = value; }
    }
    private int _nIcon;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nIcon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nIcon
    {
      get { return _nIcon; }
      set { _nIcon = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
