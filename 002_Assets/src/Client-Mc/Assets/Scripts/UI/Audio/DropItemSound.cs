/*
 * Drop-item source whose clip lookup knows only the "dropitem" name.
 */
using UnityEngine;

public class DropItemSound : SoundSource {
	public AudioClip dropItem;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "dropitem" : return dropItem;
		default : return null;
		}
	}
	
}
