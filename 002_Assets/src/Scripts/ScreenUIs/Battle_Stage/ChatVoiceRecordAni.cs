/*
 * Loops a fill-up animation on a voice-recording indicator: Play shows AniObj and starts a
 * coroutine that lights one more sprite of SpriteList every 0.2 seconds, and Stop hides AniObj and
 * halts that coroutine. Awake publishes the component through the static instance and caches the
 * sprite count.
 */
using UnityEngine;
using System.Collections.Generic;
public class ChatVoiceRecordAni : MonoBehaviour
{
    public GameObject AniObj;
    public List<GameObject> SpriteList;
    public static ChatVoiceRecordAni instance;
    private YieldInstruction voiceAniTime;
    private int aniIndex;
    private int aniLength;

    void Awake()
    {
        instance = this;
        voiceAniTime = new WaitForSeconds(0.2f);
        // Cached once, so sprites added to SpriteList after Awake take no part in the loop.
        aniLength = SpriteList.Count;
    }
    public void Play()
    {
        AniObj.SetActive(true);
        aniIndex = -1;
        // Started by name so that Stop can end it with StopCoroutine(string).
        StartCoroutine("VoiceAni");
    }
    public void Stop()
    {
        AniObj.SetActive(false);
        StopCoroutine("VoiceAni");
    }
    System.Collections.IEnumerator VoiceAni()
    {
        while (true)
        {
            aniIndex++;
            // The index may reach aniLength itself, which lights every sprite; with 3 sprites the
            // lit counts run 1, 2, 3, 3, then back to 1.
            if (aniIndex > aniLength)
            {
                aniIndex = 0;
            }
            for (int i = 0; i < aniLength; i++)
            {
                if (i <= aniIndex)
                {
                    SpriteList[i].SetActive(true);
                }
                else
                {
                    SpriteList[i].SetActive(false);
                }
            }
            yield return voiceAniTime;
        }
    }
}
