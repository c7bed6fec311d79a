using UnityEngine;

/// <summary>The NPC dialog of the "window" kind (a wider panel); it shows the dialog as DialogController does.</summary>
public class NewDialogControllerSpecial : MonoBehaviour
{
    public UILabel mText;

    public void StartLoad(string html)
    {
        if (mText != null)
        {
            mText.text = DialogController.ToLabelText(html ?? string.Empty);
        }
    }
}
