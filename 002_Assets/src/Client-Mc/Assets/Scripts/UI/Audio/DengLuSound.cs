/*
 * Background-music source that ignores Play for the sound it already holds, replays its clip after
 * loopInterval while idle with no DisplayMap target, and fades out on Stop instead of cutting off.
 */
using UnityEngine;

public class DengLuSound : SoundSource
{
    public AudioClip _10300;			//10300
    private float looptime;
    private float loopInterval;
    private bool closing = false;
    private float fadeFactor = 1.1f;
    private float restoreVolume;

    public override void Play(Sound sound)
    {
        if (closing)
        {
            // Undoes a fade in progress by restoring the volume saved when Stop first ran.
            mAudioSource.volume = restoreVolume;
        }
        closing = false;
        if (Current == null || Current.soundName.CompareTo(sound.soundName) != 0)
        {
            base.Play(sound);
        }
    }
	
	void Update()
	{
		if (!mAudioSource.isPlaying &&DisplayMap.mTarget==null)
		{
			if (looptime < loopInterval)
			{
				looptime += Time.deltaTime;
			}
			else
			{
				looptime = 0;
				mAudioSource.Play();
			}
		}
		
		if (closing)
        {
            mAudioSource.volume -= Time.deltaTime * fadeFactor;
            if (mAudioSource.volume <= 0f)
            {
                mAudioSource.Stop();
            }
        }
	}

    public override void Stop()
    {
        if (!closing)
        {
            restoreVolume = mAudioSource.volume;
        }
        closing = true;
    }
}
