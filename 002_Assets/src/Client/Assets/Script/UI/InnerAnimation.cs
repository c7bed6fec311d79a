/*
 * Plays a looping four-frame tk2d sprite animation loaded by key. StartDraw or TryAgain reset the
 * sprite and start Loading, which shows a default sprite and polls the loader each frame until the
 * animation is available, then starts Draw. Draw steps one frame every gap seconds while playing
 * is true, and Clear stops it by clearing that flag and hiding the sprite.
 */
using ZalvaNo;
using UnityEngine;
using System.Collections;

public class InnerAnimation : UnityEngine.MonoBehaviour
{
    public RenderQueueBySprite rqbs;
    public tk2dSprite targetTk2dSprite;

    private bool playing = false;
    private InterSource.DisplayAnim Anim = null;
    private tk2dSpriteCollectionData tk2dSpriteDefault = null;
    private InterSource.NetLoaderAnimation mLoader = null;
    private string _url = null;

    /// <summary>
    /// The frame sequence is 1, 2, 3, 0, 1 and so on; Clear does not reset it, so a restarted
    /// animation continues from the last frame.
    /// </summary>
    private int frame = 1;
    private Vector3 _scale = new Vector3(100f, 100f, 1f);

    public float gap = 0.1f;
    public string srcPath = string.Empty;

    public void StartDraw(string key)
    {
        if (mLoader == null)
        {
            mLoader = DisplayMap.mAnimLoader;
        }
        _url = srcPath + "/" + key;
        targetTk2dSprite.transform.localScale = _scale;
        AnimateLoadeInit();
        StopAllCoroutines();
        playing = true;
        // Unity cannot start a coroutine on an inactive object, so an inactive instance only
        // records the url and settings here.
        if (gameObject.activeInHierarchy)
        {
            StartCoroutine(Loading());
        }
    }

    public void TryAgain()
    {
        // Does nothing until StartDraw has set a url; otherwise it restarts loading of the same
        // key.
        if (!string.IsNullOrEmpty(_url))
        {
            if (mLoader == null)
            {
                mLoader = DisplayMap.mAnimLoader;
            }
            targetTk2dSprite.transform.localScale = _scale;
            AnimateLoadeInit();
            StopAllCoroutines();
            playing = true;
            if (gameObject.activeInHierarchy)
            {
                StopCoroutine(Loading());
                StartCoroutine(Loading());
            }
        }
    }

    IEnumerator Loading()
    {
        while (true)
        {
            targetTk2dSprite.SetSprite(tk2dSpriteDefault, "default");
            // A null result means the animation is not ready yet; the loop yields one frame and
            // asks again, with no limit on retries.
            Anim = mLoader.LoadAnim(_url, false, false);
            if (Anim == null)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }
        if (targetTk2dSprite != null)
        {
            targetTk2dSprite.gameObject.SetActive(true);
        }
        StartCoroutine(Draw());
    }

    IEnumerator Draw()
    {
        float acc = 0f;
        // Without a default collection, Draw yields once and ends, so no frames are shown.
        if (tk2dSpriteDefault == null)
        {
            yield return null;
        }
        else
        {
            while (playing)
            {
                // acc is reset before the texture check, so a frame whose texture is missing waits
                // another full gap without advancing.
                if (acc >= gap)
                {
                    acc = 0f;
                    tk2dSpriteCollectionData texture = Anim.GetGameObject();
                    if (texture != null)
                    {
                        targetTk2dSprite.SetSprite(texture, frame.ToString());
                        float px = 0.0f;
                        float py = 0.0f;
                        int xx = Anim.mVDD.getPX(frame);
                        int yy = Anim.mVDD.getPy(frame);
                        // Both expressions reduce to the loader's offset: with xx = 10, 24 - (24 -
                        // 10) = 10.
                        px = 24 - (24 - xx);
                        py = 16 - (16 - yy);
                        targetTk2dSprite.gameObject.transform.localPosition = new Vector3(px, py, 0f);
                        frame++;
                        if (frame > 3) frame = 0;
                        rqbs.EditorUpdate();
                    }
                }
                // Dividing by timeScale keeps frame timing on real time: at timeScale 0.5,
                // deltaTime is halved and the division restores it.
                acc += Time.deltaTime / Time.timeScale;
                yield return null;
            }
        }
    }

    void AnimateLoadeInit()
    {
        mLoader = DisplayMap.mAnimLoader;
        tk2dSpriteDefault = DisplayMap.GameItem;
    }

    public void Clear()
    {
        // Clearing playing ends Draw's loop at its next check.
        playing = false;
        StopCoroutine(Draw());
        if (targetTk2dSprite != null)
        {
            targetTk2dSprite.gameObject.SetActive(false);
        }
    }
}
