/*
 * Declares two protobuf-net record contracts with six required fields each, a leading string
 * followed by five integers. Both use tag 1 for strBossName, tag 2 for nBossId and tag 6 for nID,
 * but nLevel sits at tag 4 in the first and tag 5 in the second. Nothing here nests either record
 * in a list. Fields with undeclared tags go into each instance's extension object.
 */
using System;
using ProtoBuf;

namespace Boss {
  /// <summary>
  /// All six members are required and written even at their defaults; every tag is below 16, so
  /// each key is one byte.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sBossInfo")]
  [Serializable]
  public class sBossInfo : IExtensible
  {
    public sBossInfo() {}
    
    private string _strBossName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strBossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strBossName
    {
      get { return _strBossName; }
      set { _strBossName = value; }
    }
    private int _nBossId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nBossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBossId
    {
      get { return _nBossId; }
      set { _nBossId = value; }
    }
    /// <summary>
    /// Carried as a plain integer varint at tag 3 (key 0x18), not as a bool, so any int value can
    /// travel here.
    /// </summary>
    private int _nHaveBoss;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nHaveBoss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHaveBoss
    {
      get { return _nHaveBoss; }
      set { _nHaveBoss = value; }
    }
    /// <summary>
    /// nLevel is at tag 4 (key 0x20) here but at tag 5 in the personal record. Reading one record's
    /// bytes as the other type would put this value into the other type's tag 4 member, nBeKiller.
    /// </summary>
    private int _nLevel;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLevel
    {
      get { return _nLevel; }
      set { _nLevel = value; }
    }
    /// <summary>
    /// Tag 5 varint, key 0x28. Values above 127 take two or more bytes; for example, 300 is written
    /// as AC 02.
    /// </summary>
    private int _nUpdateTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nUpdateTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nUpdateTime
    {
      get { return _nUpdateTime; }
      set { _nUpdateTime = value; }
    }
    private int _nID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nID
    {
      get { return _nID; }
      set { _nID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  /// Same six-field shape as the shared record, with tags 3 and 4 holding two integers not found
  /// there and nLevel moved to tag 5.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"sPersonBossInfo")]
  [Serializable]
  public class sPersonBossInfo : IExtensible
  {
    public sPersonBossInfo() {}
    
    private string _strBossName;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strBossName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strBossName
    {
      get { return _strBossName; }
      set { _strBossName = value; }
    }
    private int _nBossId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nBossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBossId
    {
      get { return _nBossId; }
      set { _nBossId = value; }
    }
    /// <summary>
    /// Tag 3 varint, key 0x18.
    /// </summary>
    private int _nCanKiller;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nCanKiller", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCanKiller
    {
      get { return _nCanKiller; }
      set { _nCanKiller = value; }
    }
    /// <summary>
    /// Tag 4 varint, key 0x20. It sits where the other record keeps nLevel.
    /// </summary>
    private int _nBeKiller;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nBeKiller", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBeKiller
    {
      get { return _nBeKiller; }
      set { _nBeKiller = value; }
    }
    /// <summary>
    /// Tag 5 varint, key 0x28.
    /// </summary>
    private int _nLevel;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLevel
    {
      get { return _nLevel; }
      set { _nLevel = value; }
    }
    /// <summary>
    /// Tag 6 varint, key 0x30, the same tag nID uses in the other record.
    /// </summary>
    private int _nID;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nID
    {
      get { return _nID; }
      set { _nID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
