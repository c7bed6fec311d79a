/*
 * UI effect source mapping "success" to the Sucess clip and "HuoYan" to its clip.
 */
using UnityEngine;

public class UIFXSound : SoundSource 
{
    public AudioClip Sucess;
    public AudioClip HuoYan;
	protected override AudioClip GetSoundClip (string sound)
    {
		switch(sound) {
        case "success" : return Sucess;
        case "HuoYan": return HuoYan;
        default : return null;
		}
	}	
}
