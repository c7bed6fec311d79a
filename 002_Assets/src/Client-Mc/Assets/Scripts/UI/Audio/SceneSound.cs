/*
 * Scene source mapping "feixie" and "renwu" to clips; SCENEAUDIOSTATE holds both names as
 * constants.
 */
using UnityEngine;

public class SceneSound : SoundSource {
	public AudioClip feixie;
	public AudioClip renwu;
	
	protected override AudioClip GetSoundClip (string sound)
	{
		switch(sound) {
		case "feixie" : return feixie;
		case "renwu" : return renwu;
		default : return null;
		}
	}
}

public class SCENEAUDIOSTATE {
	public const string FEIXIE = "feixie";
	public const string RENWU = "renwu";
}
