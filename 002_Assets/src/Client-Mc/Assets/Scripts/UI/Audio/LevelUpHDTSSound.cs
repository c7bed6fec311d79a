/*
 * Source whose clip lookup maps "10215", "10216" and "10219" to their own clip fields.
 */
using UnityEngine;

public class LevelUpHDTSSound : SoundSource {
	public AudioClip _10215;
	public AudioClip _10216;
	public AudioClip _10219;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "10215" : return _10215;
		case "10216" : return _10216;
		case "10219" : return _10219;
		default: return null;
		}
	}
}
