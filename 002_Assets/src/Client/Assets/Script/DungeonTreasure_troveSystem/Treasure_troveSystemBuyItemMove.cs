/*
 * After a scaled delay, sets the animator's "start" flag and destroys the object 0.975 seconds
 * later. MoveStart first cancels any pending call, so only the latest delay counts.
 */
using UnityEngine;

public class Treasure_troveSystemBuyItemMove : MonoBehaviour {

    public Animator anim;
    /// <summary>
    /// 调节刷新时间的话，直接调delaytem
    /// </summary>
    public float delaytem = 1.0f;

    /// <summary>
    /// 调节速度，改变speedtemp
    /// </summary>
    public float speedtemp = 1.35f;

    public void MoveStart(float delay)
    {
        anim.speed = speedtemp;
        CancelInvoke("wiat");
        Invoke("wiat",delay* delaytem);
	}

    void wiat()
    {
        anim.SetBool("start", true);
        Destroy(gameObject, 0.975f);
    }
	
}
