/*
 * Shows an NPC task marker at 50x50 (taskb when accepted, taska when complete) and activates the
 * object either way.
 */
using UnityEngine;
using ZalvaNo;


public class npcflag : MonoBehaviour
{
	public UISprite flag;
	public void npcFlagAccept()
	{
        flag.spriteName = "taskb";
        flag.width = 50;
        flag.height = 50;
        this.gameObject.SetActive(true);    
	}
    public void npcFlagComlete()
	{
        flag.spriteName = "taska";
        flag.width = 50;
        flag.height = 50;
        this.gameObject.SetActive(true);    
	}
}
