/*
 * Defines protobuf-net contracts for server-to-client messages: a view with counters, a
 * description and a reward list; a two-value reply; a title message carrying a list of
 * eight-integer attribute entries; and a single-flag state message. Each class maps its properties
 * to numbered wire fields through ProtoMember, so the numbers, not the property names, must match
 * the other end. Scalar fields are marked required and so are written even at their default value,
 * while lists are read-only and filled in place during deserialization. Every class keeps an
 * extension object so fields it does not recognise survive a read and rewrite.
 */
namespace XycmPackageMsg
{
  using System;
  using System.Collections.Generic;
  using GoldTask;

  /// <summary>
  /// The contract Name only labels the type in a generated schema; the wire carries field numbers,
  /// never type names, so renaming the class does not change the encoded bytes.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Cycm_View")]
  [global::System.Serializable]
  public class Msg_S_C_Cycm_View : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Cycm_View() {}
    
    private int _nTaskStar;
    /// <summary>
    /// Field 1 is a varint: a small non-negative value such as 5 takes one byte after the tag,
    /// while any negative value takes ten bytes because TwosComplement sign-extends it to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nTaskStar", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTaskStar
    {
      get { return _nTaskStar; }
      set { _nTaskStar = value; }
    }
    private int _nSubCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nSubCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nSubCount
    {
      get { return _nSubCount; }
      set { _nSubCount = value; }
    }
    private int _nSubBuyCount;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nSubBuyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nSubBuyCount
    {
      get { return _nSubBuyCount; }
      set { _nSubBuyCount = value; }
    }
    private int _nVcoin;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nVcoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nVcoin
    {
      get { return _nVcoin; }
      set { _nVcoin = value; }
    }
    private int _nMoney;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMoney
    {
      get { return _nMoney; }
      set { _nMoney = value; }
    }
    /// <summary>
    /// Required string under tag 6, encoded as a length prefix followed by UTF-8 bytes.
    /// </summary>
    private string _stTastDesp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"stTastDesp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string stTastDesp
    {
      get { return _stTastDesp; }
      set { _stTastDesp = value; }
    }
    /// <summary>
    /// Repeated field 7 has no setter: the list is created with the object and the deserializer
    /// appends decoded sRewardList entries to it, so merging into an existing instance adds to what
    /// is already there; an empty list writes no tag 7 at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sRewardList> _listReward = new global::System.Collections.Generic.List<sRewardList>();
    [global::ProtoBuf.ProtoMember(7, Name=@"listReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sRewardList> listReward
    {
      get { return _listReward; }
    }
    /// <summary>
    /// Holds fields with unrecognised numbers from a read so they are written back out;
    /// GetExtensionObject creates it only when createIfMissing is true, otherwise it can stay null.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Two required integers under tags 1 and 2; both are written even when zero, so the encoded
  /// message always contains both tags.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Cycm_LingQu")]
  [global::System.Serializable]
  public class Msg_S_C_Cycm_LingQu : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Cycm_LingQu() {}
    
    private int _nMoney2;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nMoney2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMoney2
    {
      get { return _nMoney2; }
      set { _nMoney2 = value; }
    }
    private int _nMoney3;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nMoney3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMoney3
    {
      get { return _nMoney3; }
      set { _nMoney3 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// One entry of Msg_S_C_Cycm_Title.listAttr: six integers in Min/Max pairs under tags 1 to 6 and
  /// two more under tags 7 and 8; nothing here checks that a minimum is no greater than its
  /// maximum.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sTitleList")]
  [global::System.Serializable]
  public class sTitleList : global::ProtoBuf.IExtensible
  {
    public sTitleList() {}
    
    private int _nMinDC;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nMinDC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMinDC
    {
      get { return _nMinDC; }
      set { _nMinDC = value; }
    }
    private int _nMaxDC;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nMaxDC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMaxDC
    {
      get { return _nMaxDC; }
      set { _nMaxDC = value; }
    }
    private int _nMinMC;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nMinMC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMinMC
    {
      get { return _nMinMC; }
      set { _nMinMC = value; }
    }
    private int _nMaxMC;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nMaxMC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMaxMC
    {
      get { return _nMaxMC; }
      set { _nMaxMC = value; }
    }
    /// <summary>
    /// nminSC keeps its lower-case spelling in both the property and the proto Name, so a schema
    /// built from these attributes carries that exact name.
    /// </summary>
    private int _nminSC;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nminSC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nminSC
    {
      get { return _nminSC; }
      set { _nminSC = value; }
    }
    private int _nMaxSC;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nMaxSC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMaxSC
    {
      get { return _nMaxSC; }
      set { _nMaxSC = value; }
    }
    private int _nDCMS;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nDCMS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nDCMS
    {
      get { return _nDCMS; }
      set { _nDCMS = value; }
    }
    private int _nMCMS;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nMCMS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMCMS
    {
      get { return _nMCMS; }
      set { _nMCMS = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Two required integers, a required string under tag 3 and the repeated sTitleList entries under
  /// tag 4.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Cycm_Title")]
  [global::System.Serializable]
  public class Msg_S_C_Cycm_Title : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Cycm_Title() {}
    
    private int _nNeedPos;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nNeedPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedPos
    {
      get { return _nNeedPos; }
      set { _nNeedPos = value; }
    }
    private int _nCurPos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nCurPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCurPos
    {
      get { return _nCurPos; }
      set { _nCurPos = value; }
    }
    /// <summary>
    /// nTitleName holds a string, not a number, and is encoded as length-prefixed text.
    /// </summary>
    private string _nTitleName;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nTitleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string nTitleName
    {
      get { return _nTitleName; }
      set { _nTitleName = value; }
    }
    /// <summary>
    /// Each sTitleList here is written as its own length-prefixed nested message under tag 4, and
    /// list order is kept on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sTitleList> _listAttr = new global::System.Collections.Generic.List<sTitleList>();
    [global::ProtoBuf.ProtoMember(4, Name=@"listAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sTitleList> listAttr
    {
      get { return _listAttr; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Cycm_State")]
  [global::System.Serializable]
  public class Msg_S_C_Cycm_State : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_Cycm_State() {}
    
    /// <summary>
    /// A bool with DataFormat.Default goes out as a varint of 0 or 1; because it is required, false
    /// is still written.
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
}
