/*
 * Monster source whose clip lookup knows only the "bossdie" name.
 */
using UnityEngine;

public class MonsterSound : SoundSource {
	public AudioClip bossdie;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "bossdie" : return bossdie;
		default : return null;
		}
	}
	
}
