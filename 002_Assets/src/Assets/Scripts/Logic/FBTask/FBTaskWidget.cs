/*
 * Base class for task panel widgets: GetType picks a widget kind from tags in the content, and
 * Init passes the content on to each subclass's SetData.
 */
using UnityEngine;

public class FBTaskWidget : MonoBehaviour
{
    public enum Type
    {
        Label,
        ProcessBar,
        ItemRow,
    }

    public static Type GetType(string content)
    {
        // [pb] is checked before [item], so content with both tags counts as a progress bar.
        if (content.Contains("[pb]"))
        {
            return Type.ProcessBar;
        }
        else if (content.Contains("[item]"))
        {
			return Type.ItemRow;
        }
        else
        {
            return Type.Label;
        }
    }


    public void Init(string content)
    {
        SetData(content);
    }

    public virtual void Clear()
    {
    }

    public virtual void SetData(string content)
    {
    }
}
