/*
 * Declares four protobuf-net contracts. One is an eleven-field record of seven strings and four
 * integers, and another carries a repeated list of those records as nested length-delimited
 * entries. The last two are small messages: one carries an integer and a string, the other a
 * single integer. Every class keeps fields with undeclared tags in its extension object. Tags, not
 * the Name strings, identify fields on the wire.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ActMsg
{
  /// <summary>
  /// All eleven members are marked IsRequired, so protobuf-net writes each one even at its default
  /// value; an integer left at 0 still costs a key byte and a value byte.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sActItemInfo")]
  [Serializable]
  public class sActItemInfo : IExtensible
  {
    public sActItemInfo() {}
    
    private string _strNpcPos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strNpcPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strNpcPos
    {
      get { return _strNpcPos; }
      set { _strNpcPos = value; }
    }
    /// <summary>
    /// Tag 2 varint: key byte (2&lt;&lt;3)|0 = 0x10, so 30 days is sent as 10 1E.
    /// </summary>
    private int _int32Days;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"int32Days", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int int32Days
    {
      get { return _int32Days; }
      set { _int32Days = value; }
    }
    private string _strActTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strActTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strActTime
    {
      get { return _strActTime; }
      set { _strActTime = value; }
    }
    private string _strStaTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strStaTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strStaTime
    {
      get { return _strStaTime; }
      set { _strStaTime = value; }
    }
    private string _strEndTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strEndTime
    {
      get { return _strEndTime; }
      set { _strEndTime = value; }
    }
    private string _strActName;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"strActName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strActName
    {
      get { return _strActName; }
      set { _strActName = value; }
    }
    /// <summary>
    /// The four integer members (tags 2, 7, 8, 11) use plain varints; values 0 to 127 take one byte
    /// and any negative value takes ten.
    /// </summary>
    private int _int32RebornLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"int32RebornLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int int32RebornLevel
    {
      get { return _int32RebornLevel; }
      set { _int32RebornLevel = value; }
    }
    private int _int32JoinCon;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"int32JoinCon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int int32JoinCon
    {
      get { return _int32JoinCon; }
      set { _int32JoinCon = value; }
    }
    private string _strActIns;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"strActIns", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strActIns
    {
      get { return _strActIns; }
      set { _strActIns = value; }
    }
    /// <summary>
    /// Tag 10 length-delimited: key byte (10&lt;&lt;3)|2 = 0x52, followed by the UTF-8 byte length
    /// and the bytes.
    /// </summary>
    private string _strActRew;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"strActRew", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strActRew
    {
      get { return _strActRew; }
      set { _strActRew = value; }
    }
    /// <summary>
    /// Tag 11 varint gives key (11&lt;&lt;3)|0 = 0x58. Tags 1 to 15 fit in a one-byte key, so every
    /// member of this record does; a tag of 16 or more would need two key bytes.
    /// </summary>
    private int _int32Type;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"int32Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int int32Type
    {
      get { return _int32Type; }
      set { _int32Type = value; }
    }
    /// <summary>
    /// Stays null until protobuf-net asks with createIfMissing true, then holds the raw data of
    /// unrecognised tags for this instance.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Act_Send_Item")]
  [Serializable]
  public class Msg_S_C_Act_Send_Item : IExtensible
  {
    public Msg_S_C_Act_Send_Item() {}
    
    /// <summary>
    /// The list is readonly with no setter, so protobuf-net fills it by adding items rather than
    /// assigning a new list. Each record is written as key 0x0A, a length, then the nested record
    /// bytes. An empty list writes nothing and reads back as an empty list, not null. Deserializing
    /// into an existing instance appends to what is already there.
    /// </summary>
    private readonly List<sActItemInfo> _itemList = new List<sActItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<sActItemInfo> itemList
    {
      get { return _itemList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Act_Start_Signal")]
  [Serializable]
  public class Msg_S_C_Act_Start_Signal : IExtensible
  {
    public Msg_S_C_Act_Start_Signal() {}
    
    /// <summary>
    /// Required varint at tag 1, key 0x08; written even when it is 0.
    /// </summary>
    private int _nActOpenNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nActOpenNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nActOpenNum
    {
      get { return _nActOpenNum; }
      set { _nActOpenNum = value; }
    }
    /// <summary>
    /// Tag 2 length-delimited, key 0x12.
    /// </summary>
    private string _strNpcPostion;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strNpcPostion", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strNpcPostion
    {
      get { return _strNpcPostion; }
      set { _strNpcPostion = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Act_Close_Signal")]
  [Serializable]
  public class Msg_S_C_Act_Close_Signal : IExtensible
  {
    public Msg_S_C_Act_Close_Signal() {}
    
    /// <summary>
    /// Same tag and format as the first member of the start message, so a start payload read as
    /// this type fills this member from its tag 1 and sends its tag 2 string to the extension
    /// object.
    /// </summary>
    private int _nActCloseNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nActCloseNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nActCloseNum
    {
      get { return _nActCloseNum; }
      set { _nActCloseNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
