/*
 * Displays one boss entry: IcoInit sets the icon texture, and Init shows the kill mark and tints
 * the icon black when killed, or hides the mark and tints it white, then sets the name.
 */
using UnityEngine;

public class ServerOpenActivity_KillBoss_Item : MonoBehaviour {

    public UITexture ICO;
    public GameObject KillMark;
    public UILabel NameLabel;


	
    public  void IcoInit(Texture ico)
    {
        ICO.mainTexture = ico;
    }

    public void Init(bool ISKill , string name)
    {
        if (ISKill)
        {
            KillMark.SetActive(true);
            ICO.color = Color.black;
        }
        else
        {
            KillMark.SetActive(false);
            ICO.color = Color.white;
        }
        NameLabel.text = name;

    }

}
