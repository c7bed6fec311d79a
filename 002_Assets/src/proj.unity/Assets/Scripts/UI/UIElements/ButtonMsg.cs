using UnityEngine;

/// <summary>
/// Forwards a click or press to target through SendMessage, using the chosen trigger.
/// </summary>
public class ButtonMsg : MonoBehaviour
{
    public enum Trigger
    {
        OnClick,
        OnPressUp,
        OnPressDown,
    }

    // Target object that will receive the event calls
    public GameObject target;

    // Name of the function that will be called on the target
    public string functionName;

    public string Msg;

    public Trigger trigger = Trigger.OnClick;

    // Send the message on click.
    void OnClick()
    {
        if (trigger == Trigger.OnClick)
            SendMsg();
    }

    // Send the message on press or release.
    void OnPress(bool isDown)
    {
        if (isDown)
        {
            if (trigger == Trigger.OnPressDown)
                SendMsg();
        }
        else
        {
            if (trigger == Trigger.OnPressUp)
                SendMsg();
        }
    }






    // Send the notification
    void SendMsg()
    {
        // A non-null Msg is passed as the argument, otherwise the call has no argument.
        // DontRequireReceiver means a missing method raises no error, but target must be set.
        if (Msg != null)
        {
            target.SendMessage(functionName, Msg, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            target.SendMessage(functionName, SendMessageOptions.DontRequireReceiver);
        }
    }
}
