/*
 * Swaps ChangeTarget's sprite to DownName while pressed and to UpName on release, and does nothing
 * when no target is set.
 */
using UnityEngine;

public class ButtonStatus : MonoBehaviour {

    public UISprite  ChangeTarget;
    public string DownName;
    public string UpName;

	void Start () {
	
	}
	
	void Update () {
	
	}

    void OnPress(bool IsDown)
    {
        if (ChangeTarget == null)
        {
            return;
        }
        if (IsDown)
        {
            ChangeTarget.spriteName = DownName;
        }
        else
        {
            ChangeTarget.spriteName = UpName;
        }
    }

}
