/*
 * Attack source whose clip lookup knows only "1201", also loading it into the AudioSource.
 */
using UnityEngine;

public class AttackSound : SoundSource {
	public AudioClip _1201;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "1201" :
			AudioClip clip = _1201;
			mAudioSource.clip = clip;
			return clip;
		default : return null;
		}
	}
}
