/*
 * Popup that scales from nearly zero to full size over 0.3 s, placed at a fixed offset from the
 * right-top anchor. It renews VIP when the player holds at least 60 coins; otherwise it shows an
 * alert. Both renewing and cancelling close it through the UI manager.
 */
using UnityEngine;
using DG.Tweening;

public class VIPAlert : MonoBehaviour
{
    void Start()
    {
        gameObject.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        gameObject.transform.localPosition = new Vector3(
            Global.mRTAnchor.transform.localPosition.x - 395,
            -Global.mRTAnchor.transform.localPosition.y + 160);

        Tweener t = transform.DOScale(Vector3.one, 0.3f);
        t.SetEase(Ease.Linear);
        t.SetAutoKill(true);
    }

    void xufei()
    {
        if (Global.mInterClient.mMainCharacter.mVCoin >= 60)
        {
            Global.mInterClient.ReqToBuyVip(0);
            CloseThis();
        }
        else
        {
            Global.Alert("亲,元宝不足啦!赶紧去充值吧!");
        }
    }

    void quxiao()
    {
        CloseThis();
    }

    void CloseThis(bool gc_clean = true)
    {
        UIManager.GetInstance().Close("vipalertpanel");
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
