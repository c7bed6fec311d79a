/*
 * Declares protobuf-net contracts for one feature. There are four one-field requests that each
 * carry only a string key, and a button record nested as a repeated list inside a status message
 * with four scalar counters. There is also a twelve-field detail message and three single-field
 * replies (a help string, a flag and a result code). Every member except the list is required and
 * always written. Fields with undeclared tags go to each class's extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Ares
{
  /// <summary>
  /// This class and the next three have the same layout: one required string at tag 1. Their bytes
  /// for a given key are identical, and the payload does not say which of the four types it is, so
  /// the type must come from outside the protobuf bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Ares_Call")]
  [Serializable]
  public class Msg_C_S_Ares_Call : IExtensible
  {
    public Msg_C_S_Ares_Call() {}
    
    /// <summary>
    /// Key byte (1&lt;&lt;3)|2 = 0x0A, then the UTF-8 length and bytes; "ab" is written as 0A 02 61
    /// 62.
    /// </summary>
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
  /// Same single-string layout as the call request; only the class chosen by the caller differs.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Ares_Info")]
  [Serializable]
  public class Msg_C_S_Ares_Info : IExtensible
  {
    public Msg_C_S_Ares_Info() {}
    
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
  /// Same single-string layout again, tag 1, key 0x0A.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Ares_Act")]
  [Serializable]
  public class Msg_C_S_Ares_Act : IExtensible
  {
    public Msg_C_S_Ares_Act() {}
    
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
  /// Fourth request with the identical single-string layout.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Ares_Buy")]
  [Serializable]
  public class Msg_C_S_Ares_Buy : IExtensible
  {
    public Msg_C_S_Ares_Buy() {}
    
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
  /// Record of eight required fields mixing a bool, four integers and three strings, written as one
  /// nested entry of the status message's list.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sAresButtonInfo")]
  [Serializable]
  public class sAresButtonInfo : IExtensible
  {
    public sAresButtonInfo() {}
    
    /// <summary>
    /// A bool goes out as a varint 0 or 1 under key 0x08, so true becomes 08 01.
    /// </summary>
    private bool _bActivation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bActivation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool bActivation
    {
      get { return _bActivation; }
      set { _bActivation = value; }
    }
    /// <summary>
    /// Tag 2 varint, key 0x10; a negative value would take ten bytes.
    /// </summary>
    private int _nNeedVcoin;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNeedVcoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedVcoin
    {
      get { return _nNeedVcoin; }
      set { _nNeedVcoin = value; }
    }
    /// <summary>
    /// Tag 3, key 0x18. The meaning of each integer is left to the code that reads it.
    /// </summary>
    private int _nState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nState
    {
      get { return _nState; }
      set { _nState = value; }
    }
    private int _nBuy;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBuy
    {
      get { return _nBuy; }
      set { _nBuy = value; }
    }
    /// <summary>
    /// Tag 5 string, key 0x2A.
    /// </summary>
    private string _strActivation;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strActivation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strActivation
    {
      get { return _strActivation; }
      set { _strActivation = value; }
    }
    /// <summary>
    /// Here strKey sits at tag 6 (key 0x32), not tag 1 as in the request classes. Matching by name
    /// across these types does not match their wire fields.
    /// </summary>
    private string _strKey;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"strKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strKey
    {
      get { return _strKey; }
      set { _strKey = value; }
    }
    private string _strName;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    /// <summary>
    /// Tag 8 varint, key 0x40.
    /// </summary>
    private int _nCe;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nCe", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCe
    {
      get { return _nCe; }
      set { _nCe = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Status message with four required integers at tags 1, 2, 3 and 5 and the button list at tag 4.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Ares_Button_Info")]
  [Serializable]
  public class Msg_S_C_Ares_Button_Info : IExtensible
  {
    public Msg_S_C_Ares_Button_Info() {}
    
    private int _nFreeNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nFreeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nFreeNum
    {
      get { return _nFreeNum; }
      set { _nFreeNum = value; }
    }
    private int _nCallNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nCallNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCallNum
    {
      get { return _nCallNum; }
      set { _nCallNum = value; }
    }
    /// <summary>
    /// Required varint at tag 3, key 0x18, sent even when 0.
    /// </summary>
    private int _nRemainingTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nRemainingTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nRemainingTime
    {
      get { return _nRemainingTime; }
      set { _nRemainingTime = value; }
    }
    /// <summary>
    /// Readonly list filled by protobuf-net through Add. Each button is written as key
    /// (4&lt;&lt;3)|2 = 0x22, a length, then the record bytes. With no buttons nothing is written
    /// for tag 4, and readers see an empty list rather than null.
    /// </summary>
    private readonly List<sAresButtonInfo> _buttonList = new List<sAresButtonInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"buttonList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public List<sAresButtonInfo> buttonList
    {
      get { return _buttonList; }
    }
    /// <summary>
    /// Tag 5 varint, key 0x28.
    /// </summary>
    private int _nLimit;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLimit
    {
      get { return _nLimit; }
      set { _nLimit = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Twelve required fields: a name string, ten integers and two strings, all at tags 1 to 12, so
  /// every key fits in one byte.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Ares_Info")]
  [Serializable]
  public class Msg_S_C_Ares_Info : IExtensible
  {
    public Msg_S_C_Ares_Info() {}
    
    private string _strName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    /// <summary>
    /// The four item values are separate scalar fields at tags 2 to 5 (keys 0x10, 0x18, 0x20,
    /// 0x28), not a repeated list, so there are always exactly four.
    /// </summary>
    private int _nItem1;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nItem1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItem1
    {
      get { return _nItem1; }
      set { _nItem1 = value; }
    }
    private int _nItem2;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nItem2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItem2
    {
      get { return _nItem2; }
      set { _nItem2 = value; }
    }
    private int _nItem3;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nItem3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItem3
    {
      get { return _nItem3; }
      set { _nItem3 = value; }
    }
    private int _nItem4;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nItem4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItem4
    {
      get { return _nItem4; }
      set { _nItem4 = value; }
    }
    /// <summary>
    /// Tag 6 varint, key 0x30.
    /// </summary>
    private int _nHp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHp
    {
      get { return _nHp; }
      set { _nHp = value; }
    }
    private int _nHpRecover;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nHpRecover", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHpRecover
    {
      get { return _nHpRecover; }
      set { _nHpRecover = value; }
    }
    /// <summary>
    /// Tag 8 varint, key 0x40.
    /// </summary>
    private int _ndc;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ndc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ndc
    {
      get { return _ndc; }
      set { _ndc = value; }
    }
    private int _nAc;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nAc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nAc
    {
      get { return _nAc; }
      set { _nAc = value; }
    }
    private int _nCe;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nCe", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCe
    {
      get { return _nCe; }
      set { _nCe = value; }
    }
    /// <summary>
    /// Tag 11 string, key 0x5A.
    /// </summary>
    private string _strdesp;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"strdesp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strdesp
    {
      get { return _strdesp; }
      set { _strdesp = value; }
    }
    /// <summary>
    /// Declared as a string with DataFormat.Default, so it is written length-delimited under key
    /// (12&lt;&lt;3)|2 = 0x62, not as a varint.
    /// </summary>
    private string _nSkill;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"nSkill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nSkill
    {
      get { return _nSkill; }
      set { _nSkill = value; }
    }
    /// <summary>
    /// Holds data for tags this contract does not declare; created only when protobuf-net requests
    /// it with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Single required string at tag 1, key 0x0A.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Ares_Help_Info")]
  [Serializable]
  public class Msg_S_C_Ares_Help_Info : IExtensible
  {
    public Msg_S_C_Ares_Help_Info() {}
    
    private string _strHelp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strHelp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strHelp
    {
      get { return _strHelp; }
      set { _strHelp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Single required integer at tag 1; 0 is still written as 08 00.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Ares_Pop_Box")]
  [Serializable]
  public class Msg_S_C_Ares_Pop_Box : IExtensible
  {
    public Msg_S_C_Ares_Pop_Box() {}
    
    private int _nFlag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nFlag
    {
      get { return _nFlag; }
      set { _nFlag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Single required varint at tag 1. It has the same layout as the flag message, so the bytes
  /// alone do not tell the two apart.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Ares_result")]
  [Serializable]
  public class Msg_S_C_Ares_result : IExtensible
  {
    public Msg_S_C_Ares_result() {}
    
    private int _nResult;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nResult
    {
      get { return _nResult; }
      set { _nResult = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
