/*
 * Declares four protobuf-net contracts. Two are requests: one carries a string key and one a key
 * and a name. The third is a five-field record, and the fourth holds a repeated list of those
 * records. All scalar members are required and always written. Fields with tags a class does not
 * declare go into that class's extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace BookShopPacketMsg
{
    /// <summary>
    /// One required string at tag 1, key 0x0A.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Book_Bhop_Type")]
    [Serializable]
    public class Msg_C_S_Book_Bhop_Type : IExtensible
    {
    public Msg_C_S_Book_Bhop_Type() {}
    
    private string _strKey;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strKey
    {
      get { return _strKey; }
      set { _strKey = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Two required strings at tags 1 and 2 (keys 0x0A and 0x12). It shares tag 1 with the single-key
  /// request, so reading this payload as that type keeps strKey and sends strName to the extension
  /// object.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Book_Bhop_Dui_Huan")]
  [Serializable]
  public class Msg_C_S_Book_Bhop_Dui_Huan : IExtensible
  {
    public Msg_C_S_Book_Bhop_Dui_Huan() {}
    
    private string _strKey;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strKey
    {
      get { return _strKey; }
      set { _strKey = value; }
    }
    private string _strName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Five required fields: two strings (tags 1, 3) and three integers (tags 2, 4, 5), nested as one
  /// list entry in the info message.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sBookInfo")]
  [Serializable]
  public class sBookInfo : IExtensible
  {
    public sBookInfo() {}
    
    private string _strName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    private int _nType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nType
    {
      get { return _nType; }
      set { _nType = value; }
    }
    private string _strSkill;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strSkill
    {
      get { return _strSkill; }
      set { _strSkill = value; }
    }
    /// <summary>
    /// Tag 4 varint, key 0x20.
    /// </summary>
    private int _nNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNum
    {
      get { return _nNum; }
      set { _nNum = value; }
    }
    /// <summary>
    /// Tag 5 varint, key 0x28; written even when 0.
    /// </summary>
    private int _nCount;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCount
    {
      get { return _nCount; }
      set { _nCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Book_Bhop_Info")]
  [Serializable]
  public class Msg_S_C_Book_Bhop_Info : IExtensible
  {
    public Msg_S_C_Book_Bhop_Info() {}
    
    /// <summary>
    /// The list uses tag 2 and nothing in this contract uses tag 1, so an incoming tag 1 field is
    /// not bound to any member and lands in the extension object. Each book is written as key 0x12,
    /// a length and the record bytes. An empty list writes nothing and reads back as an empty list.
    /// </summary>
    private readonly List<sBookInfo> _listSkillBook = new List<sBookInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"listSkillBook", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<sBookInfo> listSkillBook
    {
      get { return _listSkillBook; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
