/*
 * Defines protobuf-net contracts for one client request and one server view. The request carries a
 * single required index; the view holds a list of sLimitRewardsList, each pairing a button text
 * with a list of sItemList entries of three integers. Nesting runs from view to limit list to item
 * list, each level written as a length-prefixed nested message, and each class keeps an extension
 * object for unrecognised fields.
 */
namespace YiYuanGift
{
  using System;
  using System.Collections.Generic;

  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_YiYuanGift_GetRewards")]
  [global::System.Serializable]
  public class Msg_C_S_YiYuanGift_GetRewards : global::ProtoBuf.IExtensible
  {
    public Msg_C_S_YiYuanGift_GetRewards() {}
    
    private int _nIndex;
    /// <summary>
    /// Required tag 1, so an index of 0 is still sent rather than dropped as a default value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nIndex
    {
      get { return _nIndex; }
      set { _nIndex = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"sItemList")]
  [global::System.Serializable]
  public class sItemList : global::ProtoBuf.IExtensible
  {
    public sItemList() {}
    
    private int _nId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nId
    {
      get { return _nId; }
      set { _nId = value; }
    }
    private int _nNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNum
    {
      get { return _nNum; }
      set { _nNum = value; }
    }
    /// <summary>
    /// bBind is an int, not a bool: it goes out as a varint, so values other than 0 and 1 pass
    /// through unchanged.
    /// </summary>
    private int _bBind;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bBind
    {
      get { return _bBind; }
      set { _bBind = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"sLimitRewardsList")]
  [global::System.Serializable]
  public class sLimitRewardsList : global::ProtoBuf.IExtensible
  {
    public sLimitRewardsList() {}
    
    /// <summary>
    /// Required text under tag 1, written as a length prefix followed by UTF-8 bytes.
    /// </summary>
    private string _strBtn;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strBtn
    {
      get { return _strBtn; }
      set { _strBtn = value; }
    }
    /// <summary>
    /// Read-only list that deserialization fills in place; entries keep their wire order, and an
    /// empty list writes no tag 2 at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sItemList> _listItem = new global::System.Collections.Generic.List<sItemList>();
    [global::ProtoBuf.ProtoMember(2, Name=@"listItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sItemList> listItem
    {
      get { return _listItem; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_YiYuanGift_View")]
  [global::System.Serializable]
  public class Msg_S_C_YiYuanGift_View : global::ProtoBuf.IExtensible
  {
    public Msg_S_C_YiYuanGift_View() {}
    
    /// <summary>
    /// Top-level repeated field: for example, two sLimitRewardsList entries with three items each
    /// produce two tag-1 records, each containing three nested tag-2 records.
    /// </summary>
    private readonly global::System.Collections.Generic.List<sLimitRewardsList> _listLimit = new global::System.Collections.Generic.List<sLimitRewardsList>();
    [global::ProtoBuf.ProtoMember(1, Name=@"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<sLimitRewardsList> listLimit
    {
      get { return _listLimit; }
    }
    /// <summary>
    /// Returns the stored extension, creating it only when createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
