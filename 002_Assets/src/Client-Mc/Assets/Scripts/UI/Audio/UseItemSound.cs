/*
 * Use-item source whose clip lookup knows only "1003".
 */
using UnityEngine;

public class UseItemSound : SoundSource {
	public AudioClip _1003;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "1003" : return _1003;
		default : return null;
		}
	}
}
