/*
 * Get-item source that replays the same sound name at most once per 10 seconds, counting deltaTime
 * divided by timeScale; a different name always plays and restarts that window.
 */
using UnityEngine;

public class GetItemSound : SoundSource {
	public AudioClip _Effect_get;
	private float looptime = 0;
	private string currentSound = string.Empty;
	private bool canPlay = true;
	
	public override void Play (Sound sound)
	{
		if (currentSound.CompareTo(sound.soundName) != 0 || canPlay) {
			looptime = 0;
			currentSound = sound.soundName;
			canPlay = false;
			base.Play (sound);
		}
		
	}
	
	void Update() {
		if (!canPlay) {
			if (looptime < 10f) {
				looptime += Time.deltaTime / Time.timeScale;
			} else {
				looptime = 0f;
				canPlay = true;
			}
		}
	}
}
