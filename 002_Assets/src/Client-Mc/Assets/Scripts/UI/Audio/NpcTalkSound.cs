/*
 * NPC voice source whose clip lookup maps thirteen names to same-named clip fields;
 * NPCTALKAUDIOSTATE holds those thirteen names as constants so callers need not retype the
 * strings.
 */
using UnityEngine;

public class NpcTalkSound : SoundSource {
	public AudioClip biqichengzhu;
	public AudioClip cangku;
	public AudioClip chuansongyuan;
	public AudioClip jingyanfuben;
	public AudioClip wulinzhengba;
	public AudioClip xinshouzhidaoyuan;
	public AudioClip yaodianshangren;
	public AudioClip xiangyaofumo;
	public AudioClip sanzudingli;
	public AudioClip bosstiaozhan;
	public AudioClip tumozhanchang;
	public AudioClip openmall;
	public AudioClip closemall;
	
	/// <summary>
	/// Matching is exact and case-sensitive; any other name falls out of the switch and returns
	/// null.
	/// </summary>
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "biqichengzhu" : return biqichengzhu;
		case "cangku" : return cangku;
		case "chuansongyuan" : return chuansongyuan;
		case "jingyanfuben" : return jingyanfuben;
		case "wulinzhengba" : return wulinzhengba;
		case "xinshouzhidaoyuan" : return xinshouzhidaoyuan;
		case "yaodianshangren" : return yaodianshangren;
		case "xiangyaofumo" : return xiangyaofumo;
		case "sanzudingli" : return sanzudingli;
		case "bosstiaozhan" : return bosstiaozhan;
		case "tumozhanchang" : return tumozhanchang;
		case "openmall" : return openmall;
		case "closemall" : return closemall;
		}
		return null;
	}
}

/// <summary>
/// Each constant equals a case label in NpcTalkSound.GetSoundClip, so adding a voice means adding a
/// field, a case and a constant together.
/// </summary>
public class NPCTALKAUDIOSTATE {
	public const string BIQICHENGZHU = "biqichengzhu";
	public const string CANGKU = "cangku";
	public const string CHUANSONGYUAN = "chuansongyuan";
	public const string JINGYANFUBEN = "jingyanfuben";
	public const string WULINZHENGBA = "wulinzhengba";
	public const string XINSHOUZHIDAOYUAN = "xinshouzhidaoyuan";
	public const string YAODIANSHANGREN = "yaodianshangren";
	public const string XIANGYAOFUMO = "xiangyaofumo";
	public const string SANZUDINGLI = "sanzudingli";
	public const string BOSSTIAOZHAN = "bosstiaozhan";
	public const string TUMOZHANCHANG = "tumozhanchang";
	public const string OPENMALL = "openmall";
	public const string CLOSEMALL = "closemall";
}
