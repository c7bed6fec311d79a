/*
 * Defines a protobuf-net message with one repeated field of sLimitRewardsList entries and a store
 * for unknown fields.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace MonthCard
{
	[Serializable, ProtoContract(Name="Msg_S_C_MonthCard_View")]
	public class Msg_S_C_MonthCard_View : IExtensible
	{
		/// <summary>
		/// This list is created once and never replaced, so decoding adds entries to the same list.
		/// </summary>
		private readonly List<sLimitRewardsList> _listLimit = new List<sLimitRewardsList>();

		[ProtoMember(1, DataFormat=DataFormat.Default, Name="listLimit")]
		public List<sLimitRewardsList> listLimit
		{
			get
			{
				return this._listLimit;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
