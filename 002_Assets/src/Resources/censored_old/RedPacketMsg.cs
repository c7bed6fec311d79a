/*
 * Holds two protobuf-net contracts for red packets. Msg_S2C_RedPacket_Owner_Info carries a type, a
 * player name, a job and an optional gender; Msg_S2C_RedPacket_vcoin_up_Info carries a single
 * count. Only nGender uses the nullable backing pattern that lets an absent value differ from
 * zero.
 */
namespace QMRedPacketMsg
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S2C_RedPacket_Owner_Info")]
  public class Msg_S2C_RedPacket_Owner_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S2C_RedPacket_Owner_Info() {}
    
    private int _nType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nType
    {
      get { return _nType; }
      set { _nType = value; }
    }
    private string _strPlayerName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strPlayerName
    {
      get { return _strPlayerName; }
      set { _strPlayerName = value; }
    }
    private int _nJob;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nJob
    {
      get { return _nJob; }
      set { _nJob = value; }
    }
    /// <summary>
    /// The nullable backing field records presence, which the public int property hides.
    /// </summary>
    private int? _nGender;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nGender", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nGender
    {
      // An absent gender reads as 0, the same as an explicit 0. Check nGenderSpecified to tell
      // them apart.
      get { return _nGender ?? default(int); }
      set { _nGender = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool nGenderSpecified
    {
      get { return _nGender != null; }
      // Only a change of state has an effect. Setting true on an absent value stores 0, the
      // getter's fallback, and setting false drops the value to null. ShouldSerializenGender then
      // decides whether tag 4 is written.
      set { if (value == (_nGender == null)) _nGender = value ? nGender : (int?)null; }
    }
    private bool ShouldSerializenGender() { return nGenderSpecified; }
    private void ResetnGender() { nGenderSpecified = false; }
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S2C_RedPacket_vcoin_up_Info")]
  public class Msg_S2C_RedPacket_vcoin_up_Info : global::ProtoBuf.IExtensible
  {
    public Msg_S2C_RedPacket_vcoin_up_Info() {}
    
    /// <summary>
    /// Required, so a count of 0 is still sent as the two bytes 0x08 0x00.
    /// </summary>
    private int _nCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nCount
    {
      get { return _nCount; }
      set { _nCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
