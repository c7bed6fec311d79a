/*
 * Filters the hero's sounds before the base source plays them. While an injury cry is current,
 * only a death sound may replace it. A new injury cry is also dropped during a five-second
 * cooldown that the InjuryCd coroutine keeps in isInjuryCd.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class mHeroSound : SoundSource
{
    public const string Injury_Male = "138";
    public const string Injury_Female = "139";

    public const string Dead_Male = "152";
    public const string Dead_Female = "153";

    public const string Walk = "4801";

    private bool isInjuryCd;

    public override void Play(Sound sound)
    {
        if (Current != null)
        {
            if (Current.soundName == Injury_Male || Current.soundName == Injury_Female)
            {
                if (sound.soundName != Dead_Male && sound.soundName != Dead_Female) //受伤声音中只允许死亡音效插入进来,其余复写
                {
                    return;
                }
            }
        }

        if (sound.soundName == Injury_Male || sound.soundName == Injury_Female)
        {
            if (isInjuryCd)
            {
                return;
            }
            // Only an injury cry that passed both checks starts the timer, and death sounds never
            // wait on it.
            StartCoroutine(InjuryCd(5f)); //开启受伤CD
        }
        
        base.Play(sound);
    }

    /// <summary>
    /// 受伤声音CD
    /// </summary>
    /// <param name="sec"></param>
    /// <returns></returns>
    IEnumerator InjuryCd(float sec)
    {
        isInjuryCd = true; //开启CD
        yield return new WaitForSeconds(sec);
        isInjuryCd = false;
    }
}
