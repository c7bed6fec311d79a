/*
 * Skill-effect source holding nineteen clips, each field named by an underscore and the number
 * string its clip lookup accepts.
 */
using UnityEngine;

public class SkillSound : SoundSource
{
	public AudioClip _56;		///魔法护盾					56
	public AudioClip _1132;		///魔法盾打击音效				1132
	public AudioClip _2000;		///逐日剑法					2000
	public AudioClip _2003;		///烈火剑法					2003
	public AudioClip _3001;		///野蛮冲撞					3001
	public AudioClip _10105;	///烈火击中 						10105
	public AudioClip _10106;	///流星火雨 						10106
	public AudioClip _10108;	///破魂斩 						10108
	public AudioClip _10110;	///灵魂火符 						10110
	public AudioClip _10111;	///火墙 							10111
	public AudioClip _10112;	///逐日剑法_雷动九天 				10112
	public AudioClip _10114;	///雷电术 						10114
	public AudioClip _10206;	///治愈术 						10206
	public AudioClip _10208;	///圣言术 						10208
	public AudioClip _10209;	///疾光电影 						10209
	public AudioClip _10212;	///神圣战甲 						10212
	public AudioClip _10214;	///施毒术 						10214
	public AudioClip _10217;	///幻影剑法_乱魔光影击 			10217
	public AudioClip _10218;	///幻影击中 						10218


	/// <summary>
	/// Exact string match on the number: "10105" returns _10105, while "010105" or an unlisted id
	/// falls through to null. Adding a skill sound means adding both a field and a matching case.
	/// </summary>
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "56" : return _56;
		case "1132" : return _1132;
		case "2000" : return _2000;
		case "2003" : return _2003;
		case "3001" : return _3001;
		case "10105" : return _10105;
		case "10106" : return _10106;
		case "10108" : return _10108;
		case "10110" : return _10110;
		case "10111" : return _10111;
		case "10112" : return _10112;
		case "10114" : return _10114;
		case "10206" : return _10206;
		case "10208" : return _10208;
		case "10209" : return _10209;
		case "10212" : return _10212;
		case "10214" : return _10214;
		case "10217" : return _10217;
		case "10218" : return _10218;

		}
		return null;
	}
}
