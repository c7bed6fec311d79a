/*
 * Looping source that, while idle with a DisplayMap target and a client present, restarts its clip
 * after loopInterval; Stop starts a volume fade without halting playback, and re-enabling active
 * replays the last Sound.
 */
using UnityEngine;

public class TenLoopSound : SoundSource
{
    float looptime;
    float loopInterval;
    bool fade_out;
    Sound mPlayingSound;

    float fadeFactor = 1.1f;

    bool mActive = true;
    public override bool active
    {
        get { return mActive; }
        set
        {
            bool prev = mActive;
            mActive = value;
            // Replays only on a false-to-true change, so setting true twice does not restart.
            if (prev != value && value && mPlayingSound != null)
            {
                Play(mPlayingSound);
            }
        }
    }

    public override void Play(Sound sound)
    {
        // Cancels a fade; base.Play then sets the volume from the Sound when it plays.
        fade_out = false;
        mPlayingSound = sound;
        base.Play(sound);
    }

    public override void Stop()
    {
        fade_out = true;
    }

    void Update()
    {
        if (!mAudioSource.isPlaying && DisplayMap.mTarget != null && Global.mInterClient != null)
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
        if (fade_out)
        {
            mAudioSource.volume -= Time.deltaTime * fadeFactor;
        }
    }

    public void PlaySound(int ID)
    {
    }
}
