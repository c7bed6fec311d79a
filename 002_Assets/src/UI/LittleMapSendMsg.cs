/*
 * Turns an NGUI press on this object into a SendMessage of functionName to target, on press-down
 * or on release depending on trigger; the other phase is ignored.
 */
using UnityEngine;

public class LittleMapSendMsg : MonoBehaviour {

	public enum Trigger
    {
        OnPressUp,
		OnPressDown
    }

    public GameObject target;
    public string functionName;
    public Trigger trigger;

    void OnPress(bool isPressed)
    {
        if (isPressed)
        {
            if (trigger == Trigger.OnPressDown)
            {
                target.SendMessage(functionName);
            } 
        }
        else
        {
            if (trigger == Trigger.OnPressUp)
            {
                target.SendMessage(functionName);
            }
        }
    }	
}
