/*
 * Describes reborn-level data in protobuf-net contracts. Msg_S_C_RebornInfo carries the current
 * reborn level, cultivation amounts, exchange figures and limits, and two nested sRebornAttr
 * messages, one current and one next. sRebornAttr holds its six stats as strings, so those values
 * arrive as text and must be parsed before any arithmetic. Both types only store data and keep an
 * extension slot for unknown tags.
 */
namespace Reborn
{
  /// <summary>
  /// Every member is a required string under DataFormat.Default, written as a length-delimited
  /// field with key bytes 0x0A through 0x32 for tags 1 to 6.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sRebornAttr")]
  public class sRebornAttr : global::ProtoBuf.IExtensible
  {
    public sRebornAttr() {}
    
    private string _strPhysicAttack;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strPhysicAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strPhysicAttack
    {
      get { return _strPhysicAttack; }
      set { _strPhysicAttack = value; }
    }
    private string _strMagicAttack;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strMagicAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strMagicAttack
    {
      get { return _strMagicAttack; }
      set { _strMagicAttack = value; }
    }
    private string _strDaoistAttack;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"strDaoistAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strDaoistAttack
    {
      get { return _strDaoistAttack; }
      set { _strDaoistAttack = value; }
    }
    private string _strPhysicDefense;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strPhysicDefense", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strPhysicDefense
    {
      get { return _strPhysicDefense; }
      set { _strPhysicDefense = value; }
    }
    private string _strMagicDefense;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strMagicDefense", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strMagicDefense
    {
      get { return _strMagicDefense; }
      set { _strMagicDefense = value; }
    }
    private string _strMaxHp;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"strMaxHp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strMaxHp
    {
      get { return _strMaxHp; }
      set { _strMaxHp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Members 2 and 3 embed sRebornAttr as nested messages; all other members are required varint
  /// ints.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_RebornInfo")]
  public class Msg_S_C_RebornInfo : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_RebornInfo() {}
    
    private int _nCurRebornLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCurRebornLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCurRebornLevel
    {
      get { return _nCurRebornLevel; }
      set { _nCurRebornLevel = value; }
    }
    /// <summary>
    /// A reference field that starts null. On the wire it is a length-delimited sub-message under
    /// tag 2 whose body is the sRebornAttr encoding. curRebornAttr and nextRebornAttr therefore
    /// share one layout and differ only by tag, 2 versus 3.
    /// </summary>
    private sRebornAttr _curRebornAttr;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"curRebornAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public sRebornAttr curRebornAttr
    {
      get { return _curRebornAttr; }
      set { _curRebornAttr = value; }
    }
    private sRebornAttr _nextRebornAttr;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nextRebornAttr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public sRebornAttr nextRebornAttr
    {
      get { return _nextRebornAttr; }
      set { _nextRebornAttr = value; }
    }
    /// <summary>
    /// nNeedCultivation and nHadCultivation are independent ints. This class keeps no relation
    /// between them and computes no difference, so any progress figure is derived outside it.
    /// </summary>
    private int _nNeedCultivation;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nNeedCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedCultivation
    {
      get { return _nNeedCultivation; }
      set { _nNeedCultivation = value; }
    }
    private int _nHadCultivation;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nHadCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHadCultivation
    {
      get { return _nHadCultivation; }
      set { _nHadCultivation = value; }
    }
    private int _nCurLevel;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nCurLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCurLevel
    {
      get { return _nCurLevel; }
      set { _nCurLevel = value; }
    }
    private int _nAfterLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nAfterLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nAfterLevel
    {
      get { return _nAfterLevel; }
      set { _nAfterLevel = value; }
    }
    private int _nCanGetCultivation;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nCanGetCultivation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCanGetCultivation
    {
      get { return _nCanGetCultivation; }
      set { _nCanGetCultivation = value; }
    }
    /// <summary>
    /// A plain varint like the other ints here: 1000 takes two bytes after its key, and any
    /// negative value takes ten.
    /// </summary>
    private int _nExchangePrice;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nExchangePrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nExchangePrice
    {
      get { return _nExchangePrice; }
      set { _nExchangePrice = value; }
    }
    private int _nCanExchangeLevel;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nCanExchangeLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCanExchangeLevel
    {
      get { return _nCanExchangeLevel; }
      set { _nCanExchangeLevel = value; }
    }
    private int _nFullRebornLevel;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"nFullRebornLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nFullRebornLevel
    {
      get { return _nFullRebornLevel; }
      set { _nFullRebornLevel = value; }
    }
    /// <summary>
    /// Counts under 128 take one byte after the key. For example, 3 becomes 0x60 0x03 for tag 12.
    /// </summary>
    private int _nLeftExchangeTimes;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"nLeftExchangeTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLeftExchangeTimes
    {
      get { return _nLeftExchangeTimes; }
      set { _nLeftExchangeTimes = value; }
    }
    /// <summary>
    /// Keeps unknown tags, so a payload with members beyond tag 12 survives a read and a re-write
    /// unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
