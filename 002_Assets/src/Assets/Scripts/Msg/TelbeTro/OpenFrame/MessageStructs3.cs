/*
 * Declares two protobuf-net messages. One carries a required int. The other pairs a required
 * string with an optional int that is stored as a nullable, so an unset value is left off the wire
 * but still reads as 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;
using System.Xml.Serialization;

namespace OpenFrame
{
	[Serializable, ProtoContract(Name="Msg_S_C_OpenFrame_View")]
	public class Msg_S_C_OpenFrame_View : IExtensible
	{
		private int _nFrameId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nFrameId")]
		public int nFrameId
		{
			get
			{
				return this._nFrameId;
			}
			set
			{
				this._nFrameId = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_S_C_HideFrame_View")]
	public class Msg_S_C_HideFrame_View : IExtensible
	{
		private string _sHideIconId;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="sHideIconId")]
		public string sHideIconId
		{
			get
			{
				return this._sHideIconId;
			}
			set
			{
				this._sHideIconId = value;
			}
		}

		/// <summary>
		/// Null means field 2 was never assigned here and was not received.
		/// </summary>
		private int ? _nIsShow;
		[ProtoMember(2, IsRequired=false, DataFormat=DataFormat.TwosComplement, Name="nIsShow")]
		public int nIsShow
		{
			get
			{
				int ? isShow = this._nIsShow;
				return (!isShow.HasValue) ? 0 : isShow.GetValueOrDefault();
			}
			set
			{
				this._nIsShow = new int ? (value);
			}
		}

		/// <summary>
		/// The setter acts only on a change of state. Setting true on an unset field stores 0,
		/// which is what the getter returns for null. Setting false on a set field clears it. Any
		/// other case changes nothing.
		/// </summary>
		[XmlIgnore, Browsable(false)]
		public bool nIsShowSpecified
		{
			get
			{
				return this._nIsShow != null;
			}
			set
			{
				bool flag = value == (this._nIsShow == null);
				if (flag)
				{
					this._nIsShow = (value ? new int ? (this.nIsShow) : default(int ? ));
				}
			}
		}

		/// <summary>
		/// protobuf-net finds this method by name, so field 2 is written only after nIsShow has
		/// been assigned, even if it was assigned 0.
		/// </summary>
		private bool ShouldSerializenIsShow()
		{
			return this.nIsShowSpecified;
		}

		private void ResetnIsShow()
		{
			this.nIsShowSpecified = false;
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
